/*
 * Extends the simple result statistics with a rating, a rating record and move statistics. Move
 * statistics are stored only in dictionary form, built by ToDictionaryList in the constructor.
 * GetFighterMoveStatisttics converts them back into DTOs again on each call.
 */
using System.Collections.Generic;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
    public class FighterStatisticsDTO : FighterStatisticsSimpleDTO
    {
        public FighterStatisticsDTO()
        {
        }

        /// <summary>
        /// The result statistics go to the base constructor, which stores them both as dictionaries
        /// and as a typed list.
        /// </summary>
        public FighterStatisticsDTO(int rating, int ratingRecord, IEnumerable<FighterResultStatisticDTO> fighterResultStatisticDTOs, IEnumerable<FighterMoveStatisticDTO> fighterMoveStatistticDTO) : base(fighterResultStatisticDTOs)
        {
            Rating = rating;
            RatingRecord = ratingRecord;
            FighterMoveStatisttics = fighterMoveStatistticDTO.ToDictionaryList();
        }

        [DataMember(Code = 18)]
        public List<Dictionary<byte, object>> FighterMoveStatisttics { get; private set; }

        [DataMember(Code = 105)]
        public int Rating { get; private set; }

        [DataMember(Code = 104)]
        public int RatingRecord { get; private set; }
    }
    
    public static class FighterStatisticsDTOExt
    {
        public static IEnumerable<FighterMoveStatisticDTO> GetFighterMoveStatisttics(this FighterStatisticsDTO dto)
        {
            return dto.FighterMoveStatisttics.ToDTOEnumerable<FighterMoveStatisticDTO>();
        }
    }
}
