/*
 * Adds two readers to TournamentBracketDTO. One converts a chosen fighter's appearance dictionary
 * to a DTO, and the other picks the last entry of Rounds.
 */
using Obravel.Operations.DataTransferObjects;

namespace Common.Operations.DataTransferObjects.Tournament
{
	public static class TournamentBracketExt
	{
		public static FighterAppearanceDTO GetAppearanceDTO(this TournamentBracketDTO dto, bool firstFighter)
		{
			if (firstFighter)
			{
				return dto.FirstFighterAppearance.ToDTO<FighterAppearanceDTO>();
			}
			else
			{
				return dto.SecondFighterAppearance.ToDTO<FighterAppearanceDTO>();
			}
		}

		/// <summary>
		/// Rounds {5, 9, 12} yields 12, while a null or empty array yields 0.
		/// </summary>
		public static long GetLatestFightID(this TournamentBracketDTO dto)
		{
			if (dto.Rounds != null && dto.Rounds.Length > 0)
			{
				return dto.Rounds[dto.Rounds.Length - 1];
			}

			return 0;
		}
	}
}
