/*
 * Carries the detailed lists for one fighter: tactics, move statistics, skills and talents. The
 * constructor flattens each typed sequence into a list of byte-keyed dictionaries. The companion
 * extension class converts each list back into typed DTOs, with each method reading the property
 * its constructor counterpart filled. Skills and move statistics are marked required; tactics and
 * talents are optional.
 */
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;
using System.Collections.Generic;
using System;
using Obravel.Extentions;



namespace Common.Operations.DataTransferObjects
{
    public class FighterAdditionalDTO : BaseDTO
    {
        public FighterAdditionalDTO()
        {

        }

        public FighterAdditionalDTO
        (
        long id,
        IEnumerable<TacticDTO>  figtherTactics,
        IEnumerable<FighterMoveStatisticDTO>  fighterMoveStatistics,
        IEnumerable<FighterSkillDTO> fighterSkills,
        IEnumerable<TalentDTO> fighterTalents
        )
        {
            Id = id;
            // Tactics here are full TacticDTO entries, whereas FighterDTO stores tactics under the
            // same code 81 as a raw byte array.
            FighterTactics = figtherTactics.ToDictionaryList<TacticDTO>();
            FightMoveStatistics = fighterMoveStatistics.ToDictionaryList<FighterMoveStatisticDTO>();
            FighterSkills = fighterSkills.ToDictionaryList<FighterSkillDTO>();
            FighterTalents =  fighterTalents.ToDictionaryList<TalentDTO>();
        }

        /// <summary>
        /// The property is named FightMoveStatistics, and GetFighterMoveStatistics below reads it.
        /// </summary>
        [DataMember(Code = (Byte)18, IsOptional = false)]
        public List<Dictionary<Byte, object>>  FightMoveStatistics { get; set; }

        [DataMember(Code = (Byte)81, IsOptional = true)]
        public List<Dictionary<Byte, object>> FighterTactics { get; set; }

        [DataMember(Code = (Byte)142, IsOptional = false)]
        public long Id { get; set; }

        [DataMember(Code = (Byte)136, IsOptional = false)]
        public List<Dictionary<Byte, object>> FighterSkills { get; set; }

        [DataMember(Code = (Byte)135, IsOptional = true)]
        public List<Dictionary<Byte, object>> FighterTalents { get; set; }
    }

    /// <summary>
    /// These methods reverse the constructor's flattening, each converting one stored list back
    /// into typed DTOs. Nothing is cached, so every call runs the conversion again, unlike
    /// FighterSimpleDTO.RecordsList.
    /// </summary>
    public static class FighterAdditionalDTOExt
    {
        public static IEnumerable<FighterSkillDTO>  GetFighterSkills(this FighterAdditionalDTO dto)
        {
            return dto.FighterSkills.ToDTOEnumerable<FighterSkillDTO>();
        }

        public static IEnumerable<FighterMoveStatisticDTO>  GetFighterMoveStatistics(this FighterAdditionalDTO dto)
        {
            return dto.FightMoveStatistics.ToDTOEnumerable<FighterMoveStatisticDTO>();
        }

        public static IEnumerable<TacticDTO>  GetFighterTactics(this FighterAdditionalDTO dto)
        {
            return dto.FighterTactics.ToDTOEnumerable<TacticDTO>();
        }

        public static IEnumerable<TalentDTO>GetFighterTalents(this FighterAdditionalDTO dto)
        {
            return dto.FighterTalents.ToDTOEnumerable<TalentDTO>();
        }
    }
}
