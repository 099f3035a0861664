/*
 * Holds a login identity as three required members, a long Id, a byte Kind and a SocialId string,
 * each tagged with a DataMember code and all settable after the parameterless constructor.
 */
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects.Clan {

	public class LoginInfoDTO : BaseDTO {

        public LoginInfoDTO(){}

		[DataMember(Code = 79, IsOptional = false)]
		public long Id { get; set; }

		[DataMember(Code = 199, IsOptional = false)]
		public byte Kind { get; set; }

		[DataMember(Code = 225, IsOptional = false)]
		public string SocialId { get; set; }

    }
}
