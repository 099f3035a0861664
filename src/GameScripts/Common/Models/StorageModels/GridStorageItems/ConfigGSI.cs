/*
 * Configuration grid under key 142, keyed by ConfigTypes, whose rows hold one float value each.
 * ConfigHelper.Get reads it, for example for the skill total in the training code.
 */
using Common.Enums;
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems
{
    public class ConfigGRSI : GridRowStorageItem

    {
	    /// <summary>
	    /// Integer settings are stored as floats. Callers such as TrainingHelper cast them to int,
	    /// which drops any fraction.
	    /// </summary>
	    [Data(Index = 0, Desc = "Value")]
		public float Value { get { return Get<float>(0); } }
    }

    public class ConfigGSI : EnumKeyGSI<ConfigTypes, ConfigGRSI>
    {
        public static ConfigGSI Instance
        {
            get { return Storage.GetGrid<ConfigGSI>(); }
        }

        public override byte GridKey
        {
            get { return 142; }
        }

        protected override byte[] Parse(ConfigTypes innerKey)
        {
            return new[] { (byte)innerKey };
        }

        protected override ConfigTypes Parse(string innerKey)
        {
            return (ConfigTypes)byte.Parse(innerKey);
        }

        protected override ConfigTypes Parse(long innerKey)
        {
            return (ConfigTypes)(byte)innerKey;
        }
    }
}
