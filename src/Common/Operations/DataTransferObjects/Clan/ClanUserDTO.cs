/*
 * Carries one clan member's listing: the user id, manager and gym names, clan rank and tribute
 * points.
 */
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;
using Common.Enums;

namespace Common.Operations.DataTransferObjects.Clan
{
	public class ClanUserDTO : BaseDTO
	{
		public ClanUserDTO() {}

		/// <summary>
		/// The rank arrives as ClanMemberRankType but is stored as a byte, so readers cast
		/// ClanMemberRank back to the enum before comparing ranks.
		/// </summary>
		public ClanUserDTO(long userId, string managerName, string gymName, ClanMemberRankType clanMemberRank, int tributePoints)
		{
			this.UserId = userId;
			this.ManagerName = managerName;
			this.GymName = gymName;
			this.ClanMemberRank = (byte)clanMemberRank;
			this.TributePoints = tributePoints;
		}

		[DataMember(Code = 1, IsOptional = false)]
		public long UserId {get; set;}
		[DataMember(Code = 2, IsOptional = false)]
		public string ManagerName {get; set;}
		[DataMember(Code = 3, IsOptional = false)]
		public string GymName {get; set;}
		/// <summary>
		/// Raw byte form of the ClanMemberRankType value that the constructor received.
		/// </summary>
		[DataMember(Code = 7, IsOptional = false)]
		public byte ClanMemberRank {get; set;}
		[DataMember(Code = 8, IsOptional = false)]
		public int TributePoints {get; set;}
	}
}
