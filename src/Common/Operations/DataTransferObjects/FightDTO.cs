/*
 * Extends the fight summary with the full round-by-round record, each FightRoundDTO flattened to a
 * byte-keyed dictionary. FightDTOExt reads back either a single round or all of them.
 */
using System.Collections.Generic;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
	public class FightDTO : FightSimpleDTO
	{
		public FightDTO() {}

		public FightDTO(long id, long redId, long blueId, byte winTypeId, Common.Types.FightResult fightResult, int date, IEnumerable<FightRoundDTO> rounds)
			: base(id, redId, blueId, winTypeId, fightResult, date)
		{
			this.Rounds = rounds.ToDictionaryList();
		}

		[DataMember(Code = 55, IsOptional = false)]
		public List<Dictionary<byte, object>> Rounds {get; private set;}
	}
}
