/*
 * Currency item grid under key 102, whose ids are bounded by the ItemType.Currency range. Each
 * row's price is a set of item and count pairs in column 0.
 */
using Common.Types;
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems.BaseItems
{
    public class CurrencyItemGRSI : BaseItemGRSI

    {
		[Data(Index = 0, Desc = "Price In Countable Items")]
		public override ItemIdCount[] PriceInCountableItems { get { return Get<ItemIdCount[]>(0); } }
    }

    public class CurrencyItemGSI : BaseItemGSI<CurrencyItemGRSI>
    {
        public override byte GridKey
        {
            get { return 102; }
        }

		protected override ItemType Type
		{
			get { return ItemType.Currency; }
		}
    }
}
