/*
 * Byte-keyed grid under key 114 whose rows hold reward, cost and popularity figures in columns 0
 * to 7. The properties are declared out of column order, so each getter must read the same index
 * that its Data attribute names.
 */
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems
{
    public class DifficultyRewardGRSI : GridRowStorageItem

    {
	    /// <summary>
	    /// Cost is column 2. The declared order does not set the column; only the index does.
	    /// </summary>
	    [Data(Index = 2, Desc = "Cost")]
		public short Cost { get { return Get<short>(2); } }

	    [Data(Index = 7, Desc = "DefenderPopularityLoss")]
		public short DefenderPopularityLoss { get { return Get<short>(7); } }

	    [Data(Index = 6, Desc = "DefenderPopularityWin")]
		public short DefenderPopularityWin { get { return Get<short>(6); } }

	    [Data(Index = 5, Desc = "DefenderReward")]
		public short DefenderReward { get { return Get<short>(5); } }

	    [Data(Index = 0, Desc = "Difference")]
		public byte Difference { get { return Get<byte>(0); } }

	    [Data(Index = 4, Desc = "PopularityLoss")]
		public short PopularityLoss { get { return Get<short>(4); } }

	    [Data(Index = 3, Desc = "PopularityWin")]
		public short PopularityWin { get { return Get<short>(3); } }

	    [Data(Index = 1, Desc = "TotalReward")]
		public short TotalReward { get { return Get<short>(1); } }
    }

    public class DifficultyRewardGSI : ByteStaticGSI<DifficultyRewardGRSI>
    {
        public override byte GridKey
        {
            get { return 114; }
        }
    }
}
