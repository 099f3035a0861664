/*
 * Feed event for a fighter moving on in a tournament bracket. It carries the tournament type and
 * id, the matchup start and the round, and FeedEventType is fixed at 2.
 */
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects.Feed
{
	public class TournamentAdvancingBracketFeedEventDTO : FeedEventDTO
	{
		public TournamentAdvancingBracketFeedEventDTO() {}

		[DataMember(Code = 142, IsOptional = false)]
		public int FighterId {get; set;}
		/// <summary>
		/// Codes 4 and 2 also appear on ClanDTO and ClanUserDTO for unrelated fields, so codes
		/// repeat across classes.
		/// </summary>
		[DataMember(Code = 4, IsOptional = false)]
		public byte TournamentType {get; set;}
		[DataMember(Code = 2, IsOptional = false)]
		public long TournamentId {get; set;}
		[DataMember(Code = 57, IsOptional = false)]
		public int MatchupStart {get; set;}
		[DataMember(Code = 31, IsOptional = false)]
		public int Round {get; set;}
		[DataMember(Code = 120, IsOptional = false)]
		public override int FeedEventType
		{
			get { return 2; }
			// The setter ignores its value, which keeps the type at 2.
			set { return; }
		}
	}
}
