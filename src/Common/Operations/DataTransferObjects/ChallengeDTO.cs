/*
 * Carries one gym-versus-gym challenge: its id plus the red and blue side ids and a fighter team
 * for each side. The constructor flattens each team of GymVsGymFighterSimpleDTO into a list of
 * byte-keyed dictionaries, and ChallengeDTOExt rebuilds the typed fighters from those lists when
 * they are read.
 */
using System.Collections.Generic;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
	public class ChallengeDTO : BaseDTO
	{
		public ChallengeDTO() {}

		public ChallengeDTO(long challengeId, long redId, IEnumerable<GymVsGymFighterSimpleDTO> redTeam, long blueId, IEnumerable<GymVsGymFighterSimpleDTO> blueTeam)
		{
			this.ChallengeId = challengeId;
			this.RedId = redId;
			this.RedTeam = redTeam.ToDictionaryList();
			this.BlueId = blueId;
			this.BlueTeam = blueTeam.ToDictionaryList();
		}

		[DataMember(Code = 62, IsOptional = false)]
		public long BlueId {get; set;}
		[DataMember(Code = 25, IsOptional = false)]
		public List<Dictionary<byte, object>> BlueTeam {get; private set;}
		[DataMember(Code = 29, IsOptional = false)]
		public long ChallengeId {get; set;}
		[DataMember(Code = 63, IsOptional = false)]
		public long RedId {get; set;}
		[DataMember(Code = 26, IsOptional = false)]
		public List<Dictionary<byte, object>> RedTeam {get; private set;}
	}
}
