/*
 * One fight round: its number, its time, a score for each side and the steps, with each
 * FightStepDTO stored as a byte-keyed dictionary that FightRoundDTOExt converts back.
 */
using System.Collections.Generic;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
	public class FightRoundDTO : BaseDTO
	{
		public FightRoundDTO() {}

		public FightRoundDTO(byte number, float time, IEnumerable<FightStepDTO> fightSteps, byte redScore, byte blueScore)
		{
			this.Number = number;
			this.Time = time;
			this.FightSteps = fightSteps.ToDictionaryList();
			this.RedScore = redScore;
			this.BlueScore = blueScore;
		}

		/// <summary>
		/// The scores are optional in their DataMember flags while steps, number and time are
		/// required. Codes 62 and 63 match the blue and red id codes used in the fight DTOs.
		/// </summary>
		[DataMember(Code = 62, IsOptional = true)]
		public byte BlueScore {get; set;}
		[DataMember(Code = 52, IsOptional = false)]
		public List<Dictionary<byte, object>> FightSteps {get; set;}
		[DataMember(Code = 79, IsOptional = false)]
		public byte Number {get; set;}
		[DataMember(Code = 63, IsOptional = true)]
		public byte RedScore {get; set;}
		[DataMember(Code = 56, IsOptional = false)]
		public float Time {get; set;}
	}
}
