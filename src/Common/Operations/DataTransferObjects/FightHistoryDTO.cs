/*
 * An entry in a fight history: the summary fields from FightSimpleDTO plus both fighters' names,
 * the opponent manager's name, a type byte and a flag telling whether a record exists.
 */
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;
using Common.Enums;

namespace Common.Operations.DataTransferObjects
{
	public class FightHistoryDTO : FightSimpleDTO
	{
		public FightHistoryDTO() {}

		/// <summary>
		/// Type is passed as a raw byte, and FightHistoryDTOExt.GetFightType casts it to FightType
		/// for callers. All added properties have private setters, so they are fixed here.
		/// </summary>
		public FightHistoryDTO(long id, long redId, long blueId, byte winTypeId, Common.Types.FightResult fightResult, int date, byte type, string redName, string blueName, string opponentManagerName, bool hasRecord)
			: base(id, redId, blueId, winTypeId, fightResult, date)
		{
			this.Type = type;
			this.RedName = redName;
			this.BlueName = blueName;
			this.OpponentManagerName = opponentManagerName;
			this.HasRecord = hasRecord;
		}

		[DataMember(Code = 181, IsOptional = false)]
		public string BlueName {get; private set;}
		[DataMember(Code = 182, IsOptional = false)]
		public string RedName {get; private set;}
		/// <summary>
		/// OpponentManagerName and HasRecord are marked optional, unlike the two fighter names.
		/// </summary>
		[DataMember(Code = 38, IsOptional = true)]
		public string OpponentManagerName {get; private set;}
		[DataMember(Code = 120, IsOptional = false)]
		public byte Type {get; private set;}
		[DataMember(Code = 55, IsOptional = true)]
		public bool HasRecord {get; private set;}
	}
}
