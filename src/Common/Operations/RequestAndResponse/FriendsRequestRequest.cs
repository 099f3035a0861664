/*
 * Carries the id of a user for a friends request, sent under code 225 and marked required.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
	public class FriendsRequestRequest : BaseRequest
	{
		public FriendsRequestRequest()
		{
		}

		public FriendsRequestRequest(long userId)
		{
			UserId = userId;
		}

		[DataMember(Code = 225, IsOptional = false)]
		public long UserId { get; private set; }
	}
}
