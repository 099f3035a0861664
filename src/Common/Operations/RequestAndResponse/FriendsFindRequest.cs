/*
 * Asks to find friends by gym name, a required string that is set only through the constructor.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
	public class FriendsFindRequest : BaseRequest
	{
		public FriendsFindRequest()
		{
		}

		public FriendsFindRequest(string gymName)
		{
			GymName = gymName;
		}

		[DataMember(Code = 83, IsOptional = false)]
		public string GymName { get; private set; }
	}
}
