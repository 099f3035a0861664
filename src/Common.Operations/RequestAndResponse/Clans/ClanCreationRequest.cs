/*
 * Asks to create a clan with the given name, which is required under code 5. The only constructor
 * takes that name.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse.Clans
{
    public class ClanCreationRequest : BaseRequest
    {
        public ClanCreationRequest(string clanName)
            : base()
        {
            ClanName = clanName;
        }

        [DataMember(Code = (byte)5, IsOptional = false)]
        public string ClanName { get; set; }
    }
}
