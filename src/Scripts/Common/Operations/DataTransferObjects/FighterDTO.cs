/*
 * A full view of one fighter: id, optional owner, recruitment flag and raw tactics bytes. Info,
 * portrait and statistics are flattened into byte-keyed dictionaries, and skills, talents and
 * countable items into lists of dictionaries. The constructor does all of this flattening up
 * front, so the object keeps no typed nested DTOs afterwards. Several codes match FighterSimpleDTO
 * (142 id, 139 info, 123 recruited, 225 user), but code 136 here holds the skill list, where
 * FighterSimpleDTO puts an int.
 */
using System;
using Obravel.Operations;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;
using System.Collections.Generic;
using Obravel.Extentions;
using Common.Helpers;


namespace Common.Operations.DataTransferObjects
{
    public class FighterDTO : BaseDTO
    {
        public FighterDTO()
        {

        }

        public FighterDTO
        (
            long id,

            long? userId,

            bool  isRecruited,

            byte[] figtherTactics,

            FighterInfoDTO fighterInfo,

            FighterPortraitDTO fighterPortrait,

            FighterStatisticsDTO fighterStatistics,

            IEnumerable<FighterSkillDTO> fighterSkills,

            IEnumerable<TalentDTO> fighterTalents,

            IEnumerable<CountableItemDTO>  countableItems
        )
        {
            Id = id;
            // If there is no value, UserId stays null, matching its optional DataMember. Every
            // other member in this class is required.
            if (userId.HasValue)
            {
                UserId = userId.Value;
            }
            IsRecruited = isRecruited;
            // The given array reference is stored, not copied, so later changes to the caller's
            // array show up here.
            FighterTactics = figtherTactics;
            FighterInfo = fighterInfo.ToDictionary();
            FighterPortrait = fighterPortrait.ToDictionary();
            FighterStatistics = fighterStatistics.ToDictionary();
            FighterSkills = fighterSkills.ToDictionaryList<FighterSkillDTO>();
            FighterTalents = fighterTalents.ToDictionaryList<TalentDTO>();
            CountableItems = countableItems.ToDictionaryList<CountableItemDTO>();
        }

        [DataMember(Code = (Byte)179, IsOptional = false)]
        public List<Dictionary<Byte, object>> CountableItems { get; set; }

        [DataMember(Code = (Byte)139, IsOptional = false)]
        public Dictionary<Byte, object>FighterInfo { get; set; }

        [DataMember(Code = (Byte)138, IsOptional = false)]
        public Dictionary<Byte, object>FighterPortrait { get; set; }

        [DataMember(Code = (Byte)136, IsOptional = false)]
        public List<Dictionary<Byte, object>> FighterSkills { get; set; }

        /// <summary>
        /// This is a single dictionary under code 137, where FighterSimpleDTO keeps a list of
        /// record dictionaries under the same code.
        /// </summary>
        [DataMember(Code = (Byte)137, IsOptional = false)]
        public Dictionary<Byte, object>  FighterStatistics { get; set; }

        [DataMember(Code = (Byte)81, IsOptional = false)]
        public byte[] FighterTactics { get; set; }

        [DataMember(Code = (Byte)135, IsOptional = false)]
        public List<Dictionary<Byte, object>> FighterTalents { get; set; }

        [DataMember(Code = (Byte)142, IsOptional = false)]
        public long Id { get; set; }

        [DataMember(Code = (Byte)123, IsOptional = false)]
        public bool  IsRecruited { get; set; }

        [DataMember(Code = (Byte)225, IsOptional = true)]
        public long? UserId { get; set; }
    }

}
