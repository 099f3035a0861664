/*
 * A compact view of a fighter: id, optional owner and association, a recruitment flag, info and
 * records flattened into byte-keyed dictionaries, an int skills value, health and energy caps, and
 * a gym-versus-gym flag. The constructor flattens the nested DTOs and fills in missing caps from
 * configuration. RecordsList turns the stored records back into typed objects the first time it is
 * read and keeps them. All properties have public setters, so code outside the constructor can
 * change them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Helpers;
using Obravel.Extentions;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
    public class FighterSimpleDTO: BaseDTO
    {
        public FighterSimpleDTO()
        {

        }

        public FighterSimpleDTO(
            long id,

            long? userId,

            string association,

            bool isRecruited,

            FighterInfoDTO fighterInfo,
            IEnumerable<FighterStatisticsSimpleDTO> records,
            int skills,


            Int32? maxHealth,
            Int32? maxEnergy,
            bool gvgFighter 
        )
        {
            Id = id;
            // If there is no value, UserId stays at its default of null, which matches its
            // optional DataMember.
            if(userId.HasValue)
            {
                UserId = userId.Value;
            }
            // Only a non-null association is copied. Otherwise the property stays null, which its
            // optional DataMember allows.
            if(association != null)
            {
                Association = association;
            }
            IsRecruited = isRecruited;
            Info = fighterInfo.ToDictionary();
            Records = records.ToDictionaryList<FighterStatisticsSimpleDTO>();
            Skills = skills;
            // A passed value takes priority; otherwise the configured fighters_health is used. For
            // example, maxHealth 150 gives MaxHealth 150, while null gives the config value.
            // Energy below follows the same rule using max_energy.
            if(maxHealth.HasValue)
            {
                MaxHealth = maxHealth.Value;
            }
            else
            {
                MaxHealth = (Int32)ConfigHelper.Get(Common.Enums.ConfigTypes.fighters_health);
            }
            if(maxEnergy.HasValue)
            {
                MaxEnergy = maxEnergy.Value;
            }
            else
            {
                MaxEnergy = (Int32)ConfigHelper.Get(Common.Enums.ConfigTypes.max_energy);
            }
            GVGFighter = gvgFighter;
        }

        [DataMember (Code = 83, IsOptional = true)]
        public string Association { get; set; }

        [DataMember (Code = 142, IsOptional = false)]
        public long Id {get; set;}

        [DataMember (Code = 139, IsOptional = false)]
        public Dictionary<Byte, object> Info {get; set;}

        [DataMember (Code = 123, IsOptional = false)]
        public bool IsRecruited {get; set;}

        [DataMember (Code = 137, IsOptional = true)]
        public List<Dictionary<Byte, object>> Records {get; set;}

        [DataMember (Code = 125, IsOptional = false)]
        public Int32 MaxHealth { get; set;}

        [DataMember (Code = 42, IsOptional = false)]
        public Int32 MaxEnergy { get; set;}

        [DataMember (Code = 9, IsOptional = false)]
        public bool GVGFighter { get; set; }

        /// <summary>
        /// The list is built from Records on first read and cached in recordsList. Assigning
        /// Records later does not change what this returns, because nothing clears the cache.
        /// </summary>
        public List<FighterStatisticsSimpleDTO> RecordsList
        {
            get
            {
                if(recordsList == null)
                {
                    recordsList = Records.ToDTOEnumerable<FighterStatisticsSimpleDTO>().ToList();
                }
                return recordsList;
            }
        }

        [DataMember (Code = 136, IsOptional = false)]
        public int Skills { get; set; }

        [DataMember (Code = 225, IsOptional = true)]
        public long? UserId { get; set; }

        private List<FighterStatisticsSimpleDTO> recordsList;
    }
}
