/*
 * Summary of one fight: its id, the red and blue ids, win type, result and date. FightDTO and
 * FightHistoryDTO build on it through this constructor.
 */
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
	public class FightSimpleDTO : BaseDTO
	{
		public FightSimpleDTO() {}

		public FightSimpleDTO(long id, long redId, long blueId, byte winTypeId, Common.Types.FightResult fightResult, int date)
		{
			this.Id = id;
			this.RedId = redId;
			this.BlueId = blueId;
			this.WinTypeId = winTypeId;
			// The FightResult enum is kept as its byte value, so readers cast it back to
			// Common.Types.FightResult. GymVsGymChallengeDTO keeps the enum type itself instead.
			this.FightResult = (byte) fightResult;
			this.Date = date;
		}

		[DataMember(Code = 62, IsOptional = false)]
		public long BlueId {get; set;}
		[DataMember(Code = 57, IsOptional = false)]
		public int Date {get; set;}
		[DataMember(Code = 167, IsOptional = false)]
		public long Id {get; set;}
		[DataMember(Code = 60, IsOptional = true)]
		public byte FightResult {get; set;}
		[DataMember(Code = 63, IsOptional = false)]
		public long RedId {get; set;}
		[DataMember(Code = 61, IsOptional = false)]
		public byte WinTypeId {get; set;}
	}
}
