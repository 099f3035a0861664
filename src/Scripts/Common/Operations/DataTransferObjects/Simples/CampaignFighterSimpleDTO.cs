/*
 * A campaign variant of FighterSimpleDTO that adds whether the fighter was defeated, its order
 * number and packed reward bytes. Its constructor fixes the association to null, max energy to the
 * configured value and the gym-versus-gym flag to false. The Reward extension decodes the bytes
 * through CampaignHelper.ReadRewardData into a map from Int16 keys to Int32 values.
 */
using System;
using Common.Helpers;
using Obravel.Operations.DataTransferObjects;
using System.Collections.Generic;
using Obravel.Operations.Types;
using Obravel.Extentions;

namespace Common.Operations.DataTransferObjects
{
    public class CampaignFighterSimpleDTO : FighterSimpleDTO
    {
        public CampaignFighterSimpleDTO()
        {

        }

        public CampaignFighterSimpleDTO(
            long id,

            long? userId,

            bool isRecruited,

            FighterInfoDTO fighterInfo,
            IEnumerable<FighterStatisticsSimpleDTO> records,
            int skills,

            bool defeated,
            short orderNumber,
            byte[] rewardBytes,

            Int32? maxHealth
        ):base(id, userId, null, isRecruited, fighterInfo, records, skills, maxHealth, null, false)
        {
            Defeated = defeated;
            OrderNumber = orderNumber;
            RewardBytes = rewardBytes;
        }

        /// <summary>
        /// Codes 24, 118 and 179 do not overlap any code the base class declares.
        /// </summary>
        [DataMember (Code = 24, IsOptional = false)]
        public bool Defeated {get; set;}

        [DataMember (Code = 118, IsOptional = false)]
        public Int16 OrderNumber { get; set; }

        /// <summary>
        /// This is optional and may be null; Reward passes it to ReadRewardData unchanged.
        /// </summary>
        [DataMember (Code = 179, IsOptional = true)]
        public byte[] RewardBytes {get; set;}
    }


    public static class CampaignFighterSimpleDTOExt
    {
        public static Dictionary<Int16, Int32>  Reward(this CampaignFighterSimpleDTO dto)
        {
            return CampaignHelper.ReadRewardData(dto.RewardBytes);
        }
    }
}
