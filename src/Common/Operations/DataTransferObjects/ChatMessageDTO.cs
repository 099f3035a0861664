/*
 * Holds one chat message with the author's id, authorization level, optional name color, message
 * bytes, creation value, manager name and gym name, each tagged by DataMember with a numeric code.
 */
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
	public class ChatMessageDTO : BaseDTO
	{
		/// <summary>
		/// Leaves every property at its default, for callers that fill properties one by one.
		/// </summary>
		public ChatMessageDTO() {}

		public ChatMessageDTO(long userId, byte authorizationLevel, int? nameColor, byte[] messageBytes, int created, string managerName, string gymName)
		{
			this.UserId = userId;
			this.AuthorizationLevel = authorizationLevel;
			this.NameColor = nameColor;
			this.MessageBytes = messageBytes;
			this.Created = created;
			this.ManagerName = managerName;
			this.GymName = gymName;
		}

		[DataMember(Code = 35, IsOptional = false)]
		public int Created {get; set;}
		[DataMember(Code = 83, IsOptional = false)]
		public string GymName {get; set;}
		[DataMember(Code = 69, IsOptional = false)]
		public string ManagerName {get; set;}
		[DataMember(Code = 245, IsOptional = false)]
		public byte[] MessageBytes {get; set;}
		[DataMember(Code = 176, IsOptional = false)]
		public byte AuthorizationLevel {get; set;}
		/// <summary>
		/// The only member marked optional, matching its nullable type.
		/// </summary>
		[DataMember(Code = 148, IsOptional = true)]
		public int? NameColor {get; set;}
		[DataMember(Code = 225, IsOptional = false)]
		public long UserId {get; set;}
	}
}
