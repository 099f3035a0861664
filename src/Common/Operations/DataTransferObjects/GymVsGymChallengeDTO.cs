/*
 * Record of a whole gym-versus-gym challenge: its id, the red and blue ids, overall result, date
 * and the fights. Each GymVsGymFighterDTO is stored as a byte-keyed dictionary that
 * GymVsGymChallengeDTOExt reads back.
 */
using Obravel.Operations.Types;
using System.Collections.Generic;
using Obravel.Operations.DataTransferObjects;
using Common.Types;

namespace Common.Operations.DataTransferObjects.t
{
	public class GymVsGymChallengeDTO : BaseDTO
	{
		public GymVsGymChallengeDTO() {}

		public GymVsGymChallengeDTO(long id, long redId, long blueId, Common.Types.FightResult fightResult, int date, IEnumerable<GymVsGymFighterDTO> fights)
		{
			this.Id = id;
			this.RedId = redId;
			this.BlueId = blueId;
			// Stored as the enum itself, not cast to a byte as FightSimpleDTO does, and its
			// DataMember still marks it optional.
			this.FightResult = fightResult;
			this.Date = date;
			this.Fights = fights.ToDictionaryList();
		}

		[DataMember(Code = 62, IsOptional = false)]
		public long BlueId {get; private set;}
		[DataMember(Code = 57, IsOptional = false)]
		public int Date {get; private set;}
		[DataMember(Code = 30, IsOptional = false)]
		public List<Dictionary<byte, object>> Fights {get; private set;}
		[DataMember(Code = 167, IsOptional = false)]
		public long Id {get; private set;}
		[DataMember(Code = 60, IsOptional = true)]
		public Common.Types.FightResult FightResult {get; private set;}
		[DataMember(Code = 63, IsOptional = false)]
		public long RedId {get; private set;}
	}
}
