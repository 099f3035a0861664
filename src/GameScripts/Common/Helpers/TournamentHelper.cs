/*
 * Sizes a tournament: the participant cap by type, the number of stages, the brackets per stage
 * and the fighting rounds per bracket. It also returns a fixed list of rewards. The methods chain
 * from the type to the participant count to the bracket counts.
 */
using System;
using System.Collections.Generic;
using Common.Enums;
using Common.Types.Items;

namespace Common.Helpers
{
    public static class TournamentHelper
    {
        public static short GetMaximumParticipantsForType(FightType tournamentType)
        {
            return GetMaximumParticipantsForType((byte)tournamentType);
        }

        public static short GetMaximumParticipantsForType(byte tournamentType)
        {
            // Type 3 allows 32 participants and type 4 allows 16. Any other type gives 0, which
            // makes the bracket count 0 as well.
            switch (tournamentType)
            {
                case 3: return 32;
                case 4: return 16;
                default: return 0;
            }
        }

        public static List<CountableItem> GetRewardsForBracketPlacement(int bracketPlacement)
        {
            // Every call builds a new list holding the same two item and count pairs.
            var result = new List<CountableItem>
            {
                new CountableItem(1000, 50),
                new CountableItem(1002, 100),
            };
            return result;
        } 

        public static byte GetTotalTournamentStagesForParticipants(short participants)
        {
            var stages = 0;
            // The count is halved while it stays even. So 32 gives 5 stages (16, 8, 4, 2, 1) and
            // 24 gives 3 (12, 6, 3). Zero or an odd count gives 0.
            while (participants > 0 && participants % 2 == 0)
            {
                stages++;
                participants -= (short) (participants / 2);
            }
            return (byte) stages;
        }

        public static byte GetTotalBracketsPerTournamentStage(short stage, byte tournamentType)
        {
            var participants = GetMaximumParticipantsForType(tournamentType);
            // Brackets equal participants divided by 2 to the power of stage. For type 3, stage 0
            // gives 32 and stage 2 gives 8.
            return (byte) (participants / (byte) Math.Pow(2, stage));
        }

        public static byte GetFightingRoundsPerBracketByTournamentStageAndType(short stage, byte tournamentType)
        {
            var bracketsPerStage = GetTotalBracketsPerTournamentStage(stage, tournamentType);
            // More than four brackets means one round per bracket, and four or fewer means three.
            // For type 3, stage 2 (8 brackets) gives 1 and stage 3 (4 brackets) gives 3.
            return (byte) (bracketsPerStage > 4 ? 1 :  3);
        }
    }
}
