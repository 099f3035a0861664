/*
 * Client configuration grid under key 157, keyed by ClientConfigTypes, whose rows hold a single
 * string value. The keys are one byte, and the Parse overloads turn the enum to and from that
 * byte, a numeric string or a long.
 */
using Common.Enums;
using Obravel.Storage;

namespace Common.Models.StorageModels.GridStorageItems
{
    public class ClientConfigGRSI : GridRowStorageItem

    {
	    [Data(Index = 0, Desc = "Value")]
		public string Value { get { return Get<string>(0); } }
    }

    public class ClientConfigGSI : EnumKeyGSI<ClientConfigTypes, ClientConfigGRSI>
    {
        public static ClientConfigGSI Instance
        {
            get { return Storage.GetGrid<ClientConfigGSI>(); }
        }

        public override byte GridKey
        {
            get { return 157; }
        }

        protected override byte[] Parse(ClientConfigTypes innerKey)
        {
            return new[] { (byte)innerKey };
        }

        protected override ClientConfigTypes Parse(string innerKey)
        {
            // The string is parsed as a byte number, so "3" works but the enum member's name
            // throws.
            return (ClientConfigTypes)byte.Parse(innerKey);
        }

        protected override ClientConfigTypes Parse(long innerKey)
        {
            return (ClientConfigTypes)(byte)innerKey;
        }
    }
}
