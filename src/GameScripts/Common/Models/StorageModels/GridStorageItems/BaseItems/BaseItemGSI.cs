/*
 * Base for item grids keyed by short ids whose valid ids come from ItemRangeGSI, using the
 * subclass's Type. Count and InnerKeys both come from that From and To range, not from the stored
 * rows. BaseItemSK builds keys from a type byte followed by the id in little-endian order.
 */
using Common.Types;
using Obravel.Storage;
using System.Collections.Generic;

namespace Common.Models.StorageModels.GridStorageItems.BaseItems
{

    public abstract class BaseItemGRSI : GridRowStorageItem

    {
        public abstract ItemIdCount[] PriceInCountableItems { get; }
    }

    public abstract class BaseItemGSI<T> : GridStorageItem<short, T> where T : BaseItemGRSI
    {
		protected abstract ItemType Type { get; }

        public override int Count
        {
            // Count is the size of the range row for this item type, looked up again on each read.
            get { return GRSI.Count; }
        }

        protected override IEnumerable<short> InnerKeys
        {
            get
            {
                var grsi = GRSI;
                // The range is read once per enumeration and walked lazily from From to To, both
                // included.
                for (short id = grsi.From; id <= grsi.To; id++)
                    yield return id;
            }
        }

        private ItemRangeGRSI GRSI
        {
            get { return Storage.GetGrid<ItemRangeGSI>().Get(Type); }
        }

        protected override byte[] Parse(short innerKey)
        {
            // The low byte comes first, so id 300 becomes [44, 1].
            return new[] { (byte)innerKey, (byte)(innerKey >> 8) };
        }

        protected override short Parse(string innerKey)
        {
            return short.Parse(innerKey);
        }

        protected override short Parse(long innerKey)
        {
            return (short) innerKey;
        }
    }

    public class BaseItemSK : GridStorageKey<short>
    {
        public BaseItemSK()
        {
        }

        public BaseItemSK(Types.StorageKeyType type)
            : base(new[] { (byte)type })
        {
        }

        /// <summary>
        /// The key bytes are the type, then the id's low byte, then its high byte.
        /// </summary>
        public BaseItemSK(Types.StorageKeyType type, short id)
            : base(new[] { (byte)type, (byte)id, (byte)(id >> 8) })
        {
        }

        protected override short GetInnerKey
        {
            // Shifting drops the lowest byte, and the cast to short keeps the next 16 bits.
            get { return (short)(Key >> 8); }
        }

        public override string ToViewString()
        {
            var innerKey = Key >> 8;
            return string.Format("[{0}] {1}", innerKey, (short)innerKey);
        }
    }
}
