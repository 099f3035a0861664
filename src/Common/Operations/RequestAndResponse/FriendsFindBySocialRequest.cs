/*
 * Asks to find friends by a set of social ids, sent as a string array under code 151 and marked
 * required.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
	public class FriendsFindBySocialRequest : BaseRequest
	{
        public FriendsFindBySocialRequest()
        {
            
        }
        public FriendsFindBySocialRequest(string[] socialIds)
        {
            SocialIds = socialIds;
        }

        [DataMember(Code = 151, IsOptional = false)]
		public string[] SocialIds { get; private set; }
	}
}
