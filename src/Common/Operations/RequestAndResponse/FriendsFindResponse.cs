/*
 * Returns friend search results as byte-keyed dictionaries, one per FriendSearchDTO. The field is
 * optional and stays null from the parameterless constructor.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.RequestAndResponse;
using Obravel.Operations.Types;

namespace Common.Operations.RequestAndResponse
{
	public class FriendsFindResponse : BaseResponse
	{
		public FriendsFindResponse()
		{
		}

		public FriendsFindResponse(IEnumerable<FriendSearchDTO> list)
		{
			List = list.ToDictionaryList();
		}

		[DataMember(Code = 151, IsOptional = true)]
		public List<Dictionary<byte, object>> List { get; private set; }
	}
}
