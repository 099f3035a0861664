/*
 * Reads search results back as FriendSearchDTO objects, giving an empty array when List is null,
 * so callers can enumerate without a null check.
 */
using System.Collections.Generic;
using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;

namespace Common.Operations.RequestAndResponse
{
	public static class FriendsFindResponseExt
	{
		public static IEnumerable<FriendSearchDTO> GetList(this FriendsFindResponse response)
		{
			return response.List != null
				? response.List.ToDTOEnumerable<FriendSearchDTO>()
				: new FriendSearchDTO[] { };
		}
	}
}
