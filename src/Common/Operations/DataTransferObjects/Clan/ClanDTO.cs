/*
 * Describes a clan for transfer: its id and name plus the leader's name and user id, and all four
 * are marked required in their DataMember attributes.
 */
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects.Clan
{
	public class ClanDTO : BaseDTO
	{
		public ClanDTO() {}

		[DataMember(Code = 4, IsOptional = false)]
		public long ClanId {get; set;}
		[DataMember(Code = 5, IsOptional = false)]
		public string ClanName {get; set;}
		[DataMember(Code = 12, IsOptional = false)]
		public string ClanLeader {get; set;}
		[DataMember(Code = 13, IsOptional = false)]
		public long ClanLeaderId {get; set;}
	}
}
