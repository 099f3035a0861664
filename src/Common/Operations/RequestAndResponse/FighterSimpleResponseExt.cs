/*
 * Converts the Fighter dictionary of a FighterSimpleResponse back into a FighterSimpleDTO.
 */
using Common.Operations.DataTransferObjects;
using Obravel.Operations.DataTransferObjects;

namespace Common.Operations.RequestAndResponse
{
	public static class FighterSimpleResponseExt
	{
		public static FighterSimpleDTO GetFighter( this FighterSimpleResponse response)
		{
			return response.Fighter.ToDTO<FighterSimpleDTO>();
		}
	}
}
