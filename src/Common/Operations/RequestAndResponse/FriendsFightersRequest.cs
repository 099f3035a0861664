/*
 * Names the users whose fighters are wanted. UserIds defaults to null and is marked optional.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
	public class FriendsFightersRequest : BaseRequest
	{
		public FriendsFightersRequest(long[] userIds = null)
		{
			UserIds = userIds;
		}

		[DataMember(Code = 0, IsOptional = true )]
		public long[] UserIds { get; set; }
	}
}
