/*
 * Exposes a fight-history entry's raw Type byte as the FightType enum through a plain cast with no
 * range check.
 */
using Common.Enums;
using System;
using Obravel.Operations.DataTransferObjects;

namespace Common.Operations.DataTransferObjects
{ 
	public static class FightHistoryDTOExt
	{
		public static FightType GetFightType(this FightHistoryDTO dto)
		{
			return (FightType) dto.Type;
		}
	}
}
