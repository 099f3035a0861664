/*
 * Snapshot of one fighter's state at a fight step: which side, the situation id, submission state
 * and level, energy, health, initiative and daze. All of it is set once through the constructor,
 * since every setter is private.
 */
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
	public class FightStepStatsDTO : BaseDTO
	{
		public FightStepStatsDTO() {}

		/// <summary>
		/// IsRed tells which side the snapshot describes. Energy is an int while health is a float,
		/// so the two are not on a shared scale in this type.
		/// </summary>
		public FightStepStatsDTO(bool isRed, byte situationId, bool submission, byte submissionLevel, int energy, float health, bool initiative, bool inDaze)
		{
			this.IsRed = isRed;
			this.SituationId = situationId;
			this.Submission = submission;
			this.SubmissionLevel = submissionLevel;
			this.Energy = energy;
			this.Health = health;
			this.Initiative = initiative;
			this.InDaze = inDaze;
		}

		[DataMember(Code = 42, IsOptional = false)]
		public int Energy {get; private set;}
		[DataMember(Code = 125, IsOptional = false)]
		public float Health {get; private set;}
		[DataMember(Code = 54, IsOptional = false)]
		public bool InDaze {get; private set;}
		[DataMember(Code = 41, IsOptional = false)]
		public bool Initiative {get; private set;}
		/// <summary>
		/// Code 79 is also used for Number in FightRoundDTO and Step in FightStepDTO.
		/// </summary>
		[DataMember(Code = 79, IsOptional = false)]
		public bool IsRed {get; private set;}
		[DataMember(Code = 45, IsOptional = false)]
		public byte SituationId {get; private set;}
		[DataMember(Code = 44, IsOptional = false)]
		public bool Submission {get; private set;}
		[DataMember(Code = 43, IsOptional = false)]
		public byte SubmissionLevel {get; private set;}
	}
}
