/*
 * Lists the requirements of one tournament: prestige, skill level, rating, weight, region, age and
 * gender, plus the tournament id and a Changed integer, all marked required.
 */
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects.Tournament
{
    public class TournamentRequirementsDTO : BaseDTO
    {
        public TournamentRequirementsDTO() { }

        /// <summary>
        /// Copies all nine arguments into the properties. Neither constructor calls base()
        /// explicitly, though C# runs the parameterless base constructor anyway.
        /// </summary>
        public TournamentRequirementsDTO(long tournamentId, int prestige, int skillLevel, double rating, byte weight, short region, byte age, byte gender, int changed)
        {
            TournamentId = tournamentId;
            Prestige = prestige;
            SkillLevel = skillLevel;
            Rating = rating;
            Weight = weight;
            Region = region;
            Age = age;
            Gender = gender;
            Changed = changed;
        }

        /// <summary>
        /// Code 2 matches TournamentId in TournamentDTO and TournamentBracketDTO; the other
        /// properties use consecutive codes 38 to 45.
        /// </summary>
        [DataMember(Code = 2, IsOptional = false)]
        public long TournamentId { get; set; }
        [DataMember(Code = 38, IsOptional = false)]
        public int Prestige { get; set; }
        [DataMember(Code = 39, IsOptional = false)]
        public int SkillLevel { get; set; }
        /// <summary>
        /// Rating is the only double field.
        /// </summary>
        [DataMember(Code = 40, IsOptional = false)]
        public double Rating { get; set; }
        [DataMember(Code = 41, IsOptional = false)]
        public byte Weight { get; set; }
        [DataMember(Code = 42, IsOptional = false)]
        public short Region { get; set; }
        [DataMember(Code = 43, IsOptional = false)]
        public byte Age { get; set; }
        [DataMember(Code = 44, IsOptional = false)]
        public byte Gender { get; set; }
        [DataMember(Code = 45, IsOptional = false)]
        public int Changed { get; set; }
    }
}
