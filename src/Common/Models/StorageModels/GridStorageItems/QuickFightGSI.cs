/*
 * Describes quick-fight data in two classes. QuickFightGRSI rows each carry a price, a reward, a
 * color, a localized name and a from/to percent pair. QuickFightGSI, the grid holding those rows,
 * adds grid-wide values: the price of the next opponent, a resting time and the fee to complete
 * resting. Every value is read through the base storage's Get or GetLocalized by the index named
 * in its Data attribute. Both classes are tied to the same grid key by their Grid attributes.
 */
using System.Collections.Generic;
using Common.Helpers;
using Common.Types;
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems
{
    [Grid(GridKey = Network.Services.InTown.QUICK_FIGHT_GSI)]
    public class QuickFightGRSI : GridRowStorageItem
    {
        public QuickFightGRSI()
        { }

        /// <summary>
        /// Price and Reward are each read as an array of ItemIdCount entries, so a row can list
        /// several items with their counts.
        /// </summary>
        [Data(Index = Index.QUICK_FIGHT_GRSI.PRICE, Desc = "Price", Value = typeof(ItemIdCount[]))]
        public ItemIdCount[] Price { get { return Get<ItemIdCount[]>(Index.QUICK_FIGHT_GRSI.PRICE); } }

        [Data(Index = Index.QUICK_FIGHT_GRSI.REWARD, Desc = "Reward", Value = typeof(ItemIdCount[]))]
        public ItemIdCount[] Reward { get { return Get<ItemIdCount[]>(Index.QUICK_FIGHT_GRSI.REWARD); } }

        [Data(Desc = "Color", Index = Index.QUICK_FIGHT_GRSI.COLOR)]
        public long Color { get { return Get<long>(Index.QUICK_FIGHT_GRSI.COLOR); } }


        /// <summary>
        /// Always returns a new, empty dictionary. It exists to carry the Data attribute for the
        /// NAME index; the stored text is read through Name below.
        /// </summary>
        [Data(Index = Index.QUICK_FIGHT_GRSI.NAME, Desc = "Name", Value = typeof(Dictionary<string, string>))]
        public Dictionary<string, string> NameTranslate { get { return new Dictionary<string, string>(); } }

        public string Name
        {
            get { return GetLocalized(Index.QUICK_FIGHT_GRSI.NAME); }
        }

        [Data(Desc = "FromPercent", Index = Index.QUICK_FIGHT_GRSI.FROM_PERCENT)]
        public short FromPercent { get { return Get<short>(Index.QUICK_FIGHT_GRSI.FROM_PERCENT); } }

        [Data(Desc = "ToPercent", Index = Index.QUICK_FIGHT_GRSI.TO_PERCENT)]
        public short ToPercent { get { return Get<short>(Index.QUICK_FIGHT_GRSI.TO_PERCENT); } }
    }

    [Grid(GridKey = Network.Services.InTown.QUICK_FIGHT_GSI)]
    public class QuickFightGSI : ByteStaticGSI<QuickFightGRSI>
    {

        [Data(Desc = "Next opponent price", Index = Index.QUICK_FIGHT_GSI.NEXT_OPPONENT_FEE)]
        public ItemIdCount[] NextOpponentPrice { get { return Get<ItemIdCount[]>(Index.QUICK_FIGHT_GSI.NEXT_OPPONENT_FEE); } }


        /// <summary>
        /// Read as an int; its Desc gives the unit as seconds.
        /// </summary>
        [Data(Desc = "Resting Time (seconds)", Index = Index.QUICK_FIGHT_GSI.RESTING_TIME)]
        public int RestingTime { get { return Get<int>(Index.QUICK_FIGHT_GSI.RESTING_TIME); } }


        [Data(Desc = "Complete Resting Fee", Index = Index.QUICK_FIGHT_GSI.COMPLETE_RESTING_FEE)]
        public ItemIdCount[] CompleteRestingFee { get { return Get<ItemIdCount[]>(Index.QUICK_FIGHT_GSI.COMPLETE_RESTING_FEE); } }

        /// <summary>
        /// Returns the same constant as the Grid attribute on this class, so the two must be
        /// changed together.
        /// </summary>
        public override byte GridKey { get { return Network.Services.InTown.QUICK_FIGHT_GSI; } }
    }
}
