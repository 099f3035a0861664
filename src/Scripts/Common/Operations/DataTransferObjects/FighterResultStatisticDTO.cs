/*
 * Holds one result figure for a fighter: a Type byte, a ResultType byte and an int Value. Type
 * uses code 120, the same code as in FighterMoveStatisticDTO.
 */
using System;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
    public class FighterResultStatisticDTO : BaseDTO
    {
        public FighterResultStatisticDTO()
        {

        }

        public FighterResultStatisticDTO(
            long fighterId,
            byte type,
            byte resultType,
            int value
            )
        {
            FighterId = fighterId;
            Type = type;
            ResultType = resultType;
            Value = value;
        }


        [DataMember (Code = 142, IsOptional = false)]
        public long FighterId {get; set;}

        [DataMember (Code = 17, IsOptional = false)]
        public byte ResultType {get; set;}

        [DataMember (Code = 120, IsOptional = false)]
        public byte Type {get; set;}

        [DataMember (Code = 15, IsOptional = false)]
        public int Value { get; set; }


        /// <summary>
        /// This has the same effect as assigning Value directly, since the setter is public. It
        /// adds no checks, so any int, including a negative one, is stored.
        /// </summary>
        public void UpdateValue(int value)
        {
            Value = value;
        }
    }
}
