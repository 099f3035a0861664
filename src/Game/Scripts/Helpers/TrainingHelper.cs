/*
 * Works out how much a trainer raises a fighter's skills and how long and how costly a training
 * session is. GetTrainingSkillIncreases adds up the fighter's points in fight skills. It then
 * walks the trainer's per-skill caps, keeping only skills that belong to the training type. Each
 * gain is capped three times: by the trainer's training points, by the distance to the trainer's
 * cap, and, for fight skills, by the room left under the configured total. WillGainSomething only
 * checks that result for a positive gain. The timing methods chain minutes to seconds to a finish
 * time, and the finish time is then compared against CustomDate.Now.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Models.StorageModels.GridStorageItems;
using Common.Types;
using Obravel.Common;
using Obravel.Storage;
using ItemIdCount = Common.Types.ItemIdCount;

namespace Common.Helpers
{
    public static class TrainingHelper
    {
        public static bool WillGainSomething(Dictionary<byte, int> fighterSkills, TrainerGRSI trainerGRSI, TrainingTypeGRSI trainingTypeGRSI)
        {
            var skillIncreases = GetTrainingSkillIncreases(fighterSkills, trainerGRSI, trainingTypeGRSI);
            return skillIncreases.Any(kv => kv.Value > 0);
        }

        public static IDictionary<byte, int> GetTrainingSkillIncreases(Dictionary<byte, int> fighterSkills, TrainerGRSI trainerGRSI, TrainingTypeGRSI trainingTypeGRSI)
        {
            // The fight-skill ids decide which skills count toward, and are limited by, the shared
            // total.
            var fightSkills = Storage.GetGrid<SkillGSI>().FightSkills().ToList();
            // This starts as the fighter's current points in fight skills only; other skills never
            // count toward the total.
            var currentGainedPoints = 0;
            foreach (var skillId in fighterSkills)
            {
                if (fightSkills.Contains(skillId.Key))
                {
                    currentGainedPoints += skillId.Value;
                }
            }

            var maximumTotalSkills = (int) ConfigHelper.Get(Enums.ConfigTypes.maximum_total_skills);
            var result = new Dictionary<byte, int>();
            foreach (var skillIdPoint in trainerGRSI.TrainingSkillIdPoint)
            {
                if (!trainingTypeGRSI.TrainingSkills.Contains(skillIdPoint.Key))
                {
                    continue;
                }

                var isInFightSkill = fightSkills.Contains(skillIdPoint.Key);
                // Once the total is reached, fight skills get nothing, but skills outside that set
                // can still gain.
                if (isInFightSkill && currentGainedPoints >= maximumTotalSkills)
                {
                    continue;
                }

                int skillLevel;
                // A skill the fighter does not already have is skipped, so training never adds a
                // new skill.
                if(!fighterSkills.TryGetValue(skillIdPoint.Key, out skillLevel))
                {
                    continue;
                }

                // The trainer's value works as a ceiling, so the fighter's level must be below it.
                if (skillIdPoint.Value <= skillLevel)
                {
                    continue;
                }

                // For example, TrainingPoints 5, a cap of 20 and a level of 17 give a gain of 3.
                // If that is a fight skill at a total of 98 out of 100, the next step cuts it to
                // 2.
                var gain = Math.Min(trainerGRSI.TrainingPoints, skillIdPoint.Value - skillLevel);
                if (isInFightSkill)
                {
                    gain = Math.Min(gain, maximumTotalSkills - currentGainedPoints);
                }

                result.Add(skillIdPoint.Key, gain);

                if (isInFightSkill)
                {
                    // The running total shrinks the room for later fight skills, so the order of
                    // TrainingSkillIdPoint decides which skills get the last points.
                    currentGainedPoints += gain;
                }
            }

            return result;
        }

        public static ItemIdCount GetTrainingSpendItem(TrainingTypeGSI trainingTypeGSI, int trainingTimeLeftInSeconds)
        {
            // The fee comes from TrainingCompleteDGSI by the seconds left and is paid in the
            // training type's completion item.
            return new ItemIdCount(trainingTypeGSI.CompleteTrainingBaseItemId,
                Storage.GetGrid<TrainingCompleteDGSI>().GetFee(trainingTimeLeftInSeconds));
        }

        public static bool IsTrainingFinished(int trainingStarted, short trainingTimeInMinutes, byte itemReducePercent,
            short trainerDurationInMinutes)
        {
            // trainingStarted shares a time base with CustomDate.Now, and training counts as
            // finished from the exact finish second on.
            return CustomDate.Now >=
                   TrainingFinishAt(trainingStarted, trainingTimeInMinutes, itemReducePercent, trainerDurationInMinutes);
        }

        public static int TrainingFinishAt(int trainingStarted, short trainingTimeInMinutes, byte itemReducePercent,
            short trainerDurationInMinutes)
        {
            return trainingStarted + TrainingTimeInSeconds(trainingTimeInMinutes, itemReducePercent, trainerDurationInMinutes);
        }

        public static float TrainingTimeInMinutes(short trainingTimeInMinutes, byte itemReducePercent,
            short trainerDurationInMinutes)
        {
            // The base and trainer minutes are added, then reduced by the item percentage. For
            // example, (60 + 30) * (100 - 20) / 100 = 72 minutes. The product is an integer and
            // only the division is done in float.
            return (trainingTimeInMinutes + trainerDurationInMinutes) * (100 - itemReducePercent) / 100f;
        }

        public static int TrainingTimeInSeconds(short trainingTimeInMinutes, byte itemReducePercent, short trainerDurationInMinutes)
        {
            // The cast truncates, so 72.51 minutes becomes 4350 seconds, not 4351.
            return (int) (TrainingTimeInMinutes(trainingTimeInMinutes, itemReducePercent, trainerDurationInMinutes) * 60);
        }
    }
}
