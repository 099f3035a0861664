/*
 * Links one fight to the challenge it belongs to, storing the full FightDTO as a single byte-keyed
 * dictionary made by ToDictionary rather than as a list.
 */
using System.Collections.Generic;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
	public class GymVsGymFightDTO : BaseDTO
	{
		public GymVsGymFightDTO() {}

		public GymVsGymFightDTO(long challengeId, FightDTO fight)
		{
			this.ChallengeId = challengeId;
			this.Fight = fight.ToDictionary();
		}

		[DataMember(Code = 29, IsOptional = false)]
		public long ChallengeId {get; private set;}
		[DataMember(Code = 40, IsOptional = false)]
		public Dictionary<byte, object> Fight {get; private set;}
	}
}
