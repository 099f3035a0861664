/*
 * Feed event for the start of a fight, naming the fighter, the opponent and the match type. Its
 * event type is fixed at 4.
 */
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects.Feed
{
	public class StartFightFeedEventDTO : FeedEventDTO
	{
		public StartFightFeedEventDTO() {}

		[DataMember(Code = 142, IsOptional = false)]
		public int FighterId {get; set;}
		[DataMember(Code = 38, IsOptional = false)]
		public int OpponentId {get; set;}
		[DataMember(Code = 223, IsOptional = false)]
		public int MatchType {get; set;}
		[DataMember(Code = 120, IsOptional = false)]
		public override int FeedEventType
		{
			get { return 4; }
			// Any assigned value is dropped, so FeedEventType always reads 4, whatever is set.
			set { return; }
		}
	}
}
