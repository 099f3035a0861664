/*
 * Converts the fighter at a given index back into a FighterSimpleDTO. An index outside the list
 * makes the List indexer throw ArgumentOutOfRangeException.
 */
using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;

namespace Common.Operations.RequestAndResponse
{
	public static class FriendsFightersResponseExt
	{
		public static FighterSimpleDTO GetFightOpponent(this FriendsFightersResponse response, int index)
		{
			return response.Fighters[index].ToDTO<FighterSimpleDTO>();
		}
	}
}
