/*
 * Carries a user id for a friends request. The field is optional, and the parameterless
 * constructor leaves it at 0.
 */
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
	public class FriendsRequest : BaseRequest
	{
		public FriendsRequest()
		{
		}

		public FriendsRequest( long userId )
		{
			UserId = userId;
		}

		[DataMember( Code = 225, IsOptional = true )]
		public long UserId { get; private set; }
	}
}
