/*
 * One highscore row: id, rank, score, name, manager name, nationality id and a byte-to-int stats
 * map, all set only by the constructor. Rank is the only member flagged optional. Id uses code 28
 * here, while the other DTOs in this set use 79 for Id.
 */
using Common.Enums;
using System.Collections.Generic;
using Obravel.Operations.DataTransferObjects;
using Obravel.Operations.Types;

namespace Common.Operations.DataTransferObjects
{
    public class HighscoreDTO : BaseDTO
    {
        public HighscoreDTO()
        {
        }

        public HighscoreDTO(long id, int rank, int score, string name, string managerName, byte natonalityId, 
                            Dictionary<byte, int> stats)
        {
            Id = id;
            Rank = rank;
            Score = score;
            Name = name;
            ManagerName = managerName;
            NatonalityId = natonalityId;
            // The map is stored as passed, not copied, so later changes made by the caller show up
            // here.
            Stats = stats;
        }

        [DataMember(Code = 28)]
        public long Id { get; private set; }

        [DataMember(Code = 69)]
        public string ManagerName { get; private set; }

        [DataMember(Code = 84)]
        public string Name { get; private set; }

        [DataMember(Code = 134)]
        public byte NatonalityId { get; private set; }

        [DataMember(Code = 172, IsOptional = true)]
        public int Rank { get; private set; }

		[DataMember(Code = 53)]
        public int Score { get; private set; }

        [DataMember(Code = 46)]
        public Dictionary<byte, int> Stats { get; private set; }
    }
}
