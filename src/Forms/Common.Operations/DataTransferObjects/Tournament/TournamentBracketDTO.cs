/*
 * Describes one tournament bracket: its ids and type, two fighter slots, the winner, the round
 * list, and the Created, Changed and Finished integers. Every non-nullable value property is
 * marked required, while every nullable, string, dictionary or array property is optional, so any
 * of those may be absent.
 */
using System.Collections.Generic;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects.Tournament
{
	public class TournamentBracketDTO : BaseDTO
	{
		public TournamentBracketDTO() : base() { }

		#region Common info

		[DataMember(Code = 12, IsOptional = false)]
		public long BracketId { get; set; }
		/// <summary>
		/// Code 2 is the same code TournamentDTO and TournamentRequirementsDTO use for their
		/// TournamentId.
		/// </summary>
		[DataMember(Code = 2, IsOptional = false)]
		public long TournamentId { get; set; }
		[DataMember(Code = 34, IsOptional = false)]
		public byte BracketType { get; set; }

		#endregion
		#region First Fighter
		/// <summary>
		/// First-fighter codes are 18, 20, 22, 24 and 26. Each second-fighter code is the matching
		/// first-fighter code plus one, giving 19 to 27.
		/// </summary>
		[DataMember(Code = 18, IsOptional = true)]
		public long? FirstFighterId { get; set; }
		[DataMember(Code = 20, IsOptional = true)]
		public string FirstFighterName { get; set; }
		/// <summary>
		/// The appearance is kept as a raw dictionary; TournamentBracketExt.GetAppearanceDTO turns
		/// it into a FighterAppearanceDTO.
		/// </summary>
		[DataMember(Code = 22, IsOptional = true)]
		public Dictionary<byte, object> FirstFighterAppearance { get; set; }
		[DataMember(Code = 24, IsOptional = true)]
		public long? FirstFighterUserId { get; set; }
		[DataMember(Code = 26, IsOptional = true)]
		public string FirstFighterGymName { get; set; }
        #endregion

        #region Second Fighter
        [DataMember(Code = 19, IsOptional = true)]
        public long? SecondFighterId { get; set; }
		[DataMember(Code = 21, IsOptional = true)]
		public string SecondFighterName { get; set; }
		[DataMember(Code = 23, IsOptional = true)]
		public Dictionary<byte, object> SecondFighterAppearance { get; set; }
		[DataMember(Code = 25, IsOptional = true)]
		public long? SecondFighterUserId { get; set; }
		[DataMember(Code = 27, IsOptional = true)]
		public string SecondFighterGymName { get; set; }
        #endregion

        #region Winner Info
        [DataMember(Code = 28, IsOptional = true)]
        public long? WinnerFighterId { get; set; }
		[DataMember(Code = 29, IsOptional = true)]
		public long? WinnerUserId { get; set; }

		#endregion
		#region Rounds
		[DataMember(Code = 30, IsOptional = false)]
		public short TournamentStage { get; set; }
		/// <summary>
		/// Holds an array of long ids; TournamentBracketExt.GetLatestFightID reads its last
		/// element.
		/// </summary>
		[DataMember(Code = 31, IsOptional = true)]
		public long[] Rounds { get; set; }
		[DataMember(Code = 32, IsOptional = false)]
		public byte TotalRounds { get; set; }
		[DataMember(Code = 33, IsOptional = true)]
		public int? NextRound { get; set; }
		#endregion

		[DataMember(Code = 35, IsOptional = false)]
		public int Created { get; set; }
		[DataMember(Code = 36, IsOptional = false)]
		public int Changed { get; set; }
		[DataMember(Code = 37, IsOptional = true)]
		public int? Finished { get; set; }
}
}
