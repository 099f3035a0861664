/*
 * One step inside a round: step number, move and outcome ids, optional damage, a combo flag and
 * stats, with each FightStepStatsDTO flattened to a byte-keyed dictionary.
 */
using System.Collections.Generic;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
	public class FightStepDTO : BaseDTO
	{
		public FightStepDTO() {}

		/// <summary>
		/// All setters are private, so a step's values are fixed once this constructor has run.
		/// </summary>
		public FightStepDTO(short step, byte storageMoveId, byte moveOutcomeTypeId, float? damage, bool isCombo, IEnumerable<FightStepStatsDTO> stats)
		{
			this.Step = step;
			this.StorageMoveId = storageMoveId;
			this.MoveOutcomeTypeId = moveOutcomeTypeId;

			// Damage is set only when given; otherwise it stays null, matching its optional flag.
			// For example, damage 12.5f is stored, while null leaves Damage unset.
			if (damage.HasValue)
				this.Damage = damage.Value;

			this.IsCombo = isCombo;
			this.Stats = stats.ToDictionaryList();
		}

		[DataMember(Code = 49, IsOptional = true)]
		public float? Damage {get; private set;}
		[DataMember(Code = 195, IsOptional = false)]
		public bool IsCombo {get; private set;}
		[DataMember(Code = 50, IsOptional = false)]
		public byte MoveOutcomeTypeId {get; private set;}
		[DataMember(Code = 46, IsOptional = false)]
		public List<Dictionary<byte, object>> Stats {get; private set;}
		[DataMember(Code = 79, IsOptional = false)]
		public short Step {get; private set;}
		[DataMember(Code = 51, IsOptional = false)]
		public byte StorageMoveId {get; private set;}
	}
}
