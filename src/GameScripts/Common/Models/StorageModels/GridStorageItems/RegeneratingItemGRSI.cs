/*
 * Regenerating item grid under key 104, whose ids are bounded by the ItemType.Regenerating range.
 * The columns are recovery minutes (0), price as item and count pairs (1), and the maximum value
 * (2).
 */
using Common.Enums;
using Common.Models.StorageModels.GridStorageItems.BaseItems;
using Common.Types;
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems
{
    public class RegeneratingItemGRSI : BaseItemGRSI
    {
        /// <summary>
        /// The maximum is read as a byte, so it cannot exceed 255.
        /// </summary>
        [Data(Index = 2, Desc = "Max Value")]
        public byte MaxValue { get { return Get<byte>(2); } }

	    [Data(Index = 1, Desc = "Price In Countable Items")]
		public override ItemIdCount[] PriceInCountableItems { get { return Get<ItemIdCount[]>(1); } }

	    [Data(Index = 0, Desc = "Recovery Time In Minutes")]
		public short RecoveryTimeInMinutes { get { return Get<short>(0); } }
    }

    public class RegeneratingItemGSI : BaseItemGSI<RegeneratingItemGRSI>
    {
        public override byte GridKey
        {
            get { return 104; }
        }

        protected override ItemType Type
        {
            get { return ItemType.Regenerating; }
        }
    }
}
