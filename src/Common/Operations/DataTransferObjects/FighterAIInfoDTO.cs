/*
 * Carries AI-related figures for one fighter: when it last fought, its order number and three
 * reward amounts for gold, token and popularity. All five are ints that are set once through the
 * constructor, because the setters are private. Each is marked non-optional and has its own
 * DataMember code from 115 to 119.
 */
using System;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;


namespace Common.Operations.DataTransferObjects
{
    public class FighterAIInfoDTO : BaseDTO
    {
        public FighterAIInfoDTO()
        {
            
        }

        public FighterAIInfoDTO(
            int  lastFight,
            int  orderNumber,
            int  rewardGold,
            int  rewardToken,
            int  rewardPopularity
            )
        {
            LastFight =  lastFight;
            OrderNumber = orderNumber;
            RewardGold = rewardGold;
            RewardToken = rewardToken;
            RewardPopularity = rewardPopularity;
        }



        [DataMember(Code = (Byte)119, IsOptional = false)]
        public int LastFight { get; private set; }

        [DataMember(Code = (Byte)118, IsOptional = false)]
        public int OrderNumber { get; private set; }

        [DataMember(Code = (Byte)117, IsOptional = false)]
        public int RewardGold { get; private set; }

        /// <summary>
        /// This is declared before RewardToken, but its code 115 is lower than RewardToken's 116.
        /// The constructor takes gold, token, popularity in that order, so match arguments by name,
        /// not by their position in this listing.
        /// </summary>
        [DataMember(Code = (Byte)115, IsOptional = false)]
        public int RewardPopularity { get; private set; }

        [DataMember(Code = (Byte)116, IsOptional = false)]
        public int RewardToken { get; private set; }
    }
}
