/*
 * Holds a fighter's result statistics in two forms: a dictionary list under code 16 and a typed
 * list cache. The constructor fills both from the same sequence. Otherwise the typed list is built
 * from the dictionaries the first time FighterResultList is read.
 */
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;
using System.Collections.Generic;
using System.Linq;

namespace Common.Operations.DataTransferObjects
{
    public class FighterStatisticsSimpleDTO : BaseDTO
    {
        public FighterStatisticsSimpleDTO()
        {
        }

        public FighterStatisticsSimpleDTO(IEnumerable<FighterResultStatisticDTO> fighterResultStatisticDTOs)
        {
            FightResultStatistics = fighterResultStatisticDTOs.ToDictionaryList();
            fighterResultList = fighterResultStatisticDTOs.ToList();
        }

        [DataMember(Code = 16)]
        public List<Dictionary<byte, object>> FightResultStatistics { get; set; }

        /// <summary>
        /// Once set, the cache is never rebuilt. Later edits to FightResultStatistics do not reach
        /// it, and entries added to it do not reach the dictionaries.
        /// </summary>
        public List<FighterResultStatisticDTO> fighterResultList;

        public List<FighterResultStatisticDTO> FighterResultList
        {
            get
            {
                if (fighterResultList == null)
                {
                    fighterResultList = FightResultStatistics.ToDTOEnumerable<FighterResultStatisticDTO>().ToList();
                }
                return fighterResultList;
            }
        }
    }

    public static class FighterStatisticsSimpleDTOExt
    {
        /// <summary>
        /// Converts the dictionaries again on each call and ignores the cached typed list.
        /// </summary>
        public static IEnumerable<FighterResultStatisticDTO> GetFighterRresultStatistics(this FighterStatisticsSimpleDTO dto)
        {
            return dto.FightResultStatistics.ToDTOEnumerable<FighterResultStatisticDTO>();
        }
    }
}
