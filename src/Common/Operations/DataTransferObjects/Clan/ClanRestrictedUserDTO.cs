/*
 * Records a restriction placed on a clan user: who is restricted, who set it, for how long and,
 * optionally, why.
 */
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects.Clan
{
	public class ClanRestrictedUserDTO : BaseDTO
	{
		public ClanRestrictedUserDTO() {}

		/// <summary>
		/// The reason defaults to null and is the only field flagged optional, so callers may omit
		/// it. The other three values are required and are copied as given.
		/// </summary>
		public ClanRestrictedUserDTO(long userId, long restricterId, int restrictionTime, string restrictionReason = null)
		{
			this.UserId = userId;
			this.RestricterId = restricterId;
			this.RestrictionReason = restrictionReason;
			this.RestrictionTime = restrictionTime;
		}

		[DataMember(Code = 1, IsOptional = false)]
		public long UserId {get; set;}
		[DataMember(Code = 14, IsOptional = false)]
		public long RestricterId {get; set;}
		[DataMember(Code = 17, IsOptional = true)]
		public string RestrictionReason {get; set;}
		[DataMember(Code = 15, IsOptional = false)]
		public int RestrictionTime {get; set;}
	}
}
