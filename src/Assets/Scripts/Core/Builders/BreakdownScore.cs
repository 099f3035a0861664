/*
 * Tallies, per move group, how many moves one fighter initiated and how many of them succeeded,
 * then reports success ratios. Two constructors walk fight DTO steps, either for one round or for
 * every round. They look up each step's move group in the MoveGSI storage grid and count the stats
 * where the fighter's corner held initiative. A third constructor loads precomputed totals from
 * statistics entries. GetSuccessPercentage reads the ScoreGroups dictionary, keyed by move-group
 * byte, so the key must already exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.User;
using Common.Enums;
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.DataTransferObjects;
using Obravel.Storage;

public class BreakdownScore
{
    /// <summary>
    /// A fixed subset of move groups. ShowGroupIds and GetSGArray both return this same list
    /// instance, so a change made through either one is seen by every caller.
    /// </summary>
    List<byte> showGroupIds = new List<byte>
    {
        (byte)MoveGroup.Clinch,
        (byte)MoveGroup.Head,
        (byte)MoveGroup.Body,
        (byte)MoveGroup.Kick,
        (byte)MoveGroup.HeadLegKickCombo,
        (byte)MoveGroup.BodyLegKickCombo,
        (byte)MoveGroup.Submissions,
        (byte)MoveGroup.TakedownsThrowsTrips,
        (byte)MoveGroup.HeadTakedownCombo
    };
	public BreakdownScore() { }

    public BreakdownScore(FightDTO data, FighterInfo fighterInfo, FightRoundDTO fightRoundDto)
    {
        ScoreGroups = new Dictionary<byte, ScoreGroup>();

        // Seeds every MoveGroup value with 0 attempts and 0 successes. The indexer below then
        // finds an entry for any defined group, and groups the fighter never used still report
        // zero.
        foreach (MoveGroup moveGroup in Enum.GetValues(typeof(MoveGroup)))
            ScoreGroups[(byte)moveGroup] = new ScoreGroup(0, 0);

        foreach (var step in fightRoundDto.GetSteps())
        {
            foreach (var serverFightStepStat in step.GetStats())
            {
                // A stat counts only when it has initiative and its corner matches the fighter:
                // red stats when the fighter is RedId, blue stats when the fighter is BlueId. Each
                // qualifying stat adds one attempt, and a Success or MajorSuccess outcome also
                // adds one success. For example, three qualifying head moves where two succeed
                // give Head 2 of 3.
                if ((serverFightStepStat.Initiative && serverFightStepStat.IsRed && data.RedId == fighterInfo.ID) ||
                    (serverFightStepStat.Initiative && !serverFightStepStat.IsRed && data.BlueId == fighterInfo.ID))
                {
                    var moveGroup =
                        Storage.GetGrid<MoveGSI>().Get(step.StorageMoveId).MoveGroupId;
                    if (step.MoveOutcomeTypeId == (byte)MoveOutcomeType.Success || step.MoveOutcomeTypeId == (byte)MoveOutcomeType.MajorSuccess)
                    {
                        ScoreGroups[moveGroup].Successes += 1;
                    }
                    ScoreGroups[moveGroup].Attempts += 1;
                }
            }
        }
    }

    public BreakdownScore(FightDTO data, FighterInfo fighterInfo)
    {
        ScoreGroups = new Dictionary<byte, ScoreGroup>();

        foreach (MoveGroup moveGroup in Enum.GetValues(typeof(MoveGroup)))
            ScoreGroups[(byte)moveGroup] = new ScoreGroup(0, 0);

        foreach (var round in data.GetRounds())
        {
            foreach (var step in round.GetSteps())
            {
                foreach (var serverFightStepStat in step.GetStats())
                {
                    if ((serverFightStepStat.Initiative && serverFightStepStat.IsRed && data.RedId == fighterInfo.ID) ||
                        (serverFightStepStat.Initiative && !serverFightStepStat.IsRed && data.BlueId == fighterInfo.ID))
                    {
                        var moveGroup =
                            Storage.GetGrid<MoveGSI>().Get(step.StorageMoveId).MoveGroupId;
                        if (step.MoveOutcomeTypeId == (byte) MoveOutcomeType.Success ||
                            step.MoveOutcomeTypeId == (byte) MoveOutcomeType.MajorSuccess)
                        {
                            ScoreGroups[moveGroup].Successes += 1;
                        }

                        ScoreGroups[moveGroup].Attempts += 1;
                    }
                }
            }
        }
    }

    public BreakdownScore(List<FighterStatisticsMoveEntryJson> entriesList)
    {
        ScoreGroups = new Dictionary<byte, ScoreGroup>();

        foreach (FighterStatisticsMoveEntryJson entry in entriesList)
        {
            // Dictionary.Add throws ArgumentException on a duplicate MoveGroupID. Only groups
            // present in the list get entries, so other keys are absent rather than zero.
            ScoreGroups.Add(entry.MoveGroupID, new ScoreGroup(entry.TotalAttempts, entry.Successes));
        }
    }

    public Dictionary<byte, ScoreGroup> ScoreGroups { get; private set; }
    public List<byte> ShowGroupIds { get { return showGroupIds; } }

    public IEnumerable<byte> GetNameArray() { return ScoreGroups.Select((sg) => sg.Key); }
    
    public List<byte> GetSGArray() { return showGroupIds; }

    public void AddScoreGroup(byte nameId, int attempts, int success)
    {
        if (ScoreGroups == null)
            ScoreGroups = new Dictionary<byte, ScoreGroup>();

        if (!ScoreGroups.ContainsKey(nameId))
        {
            ScoreGroups[nameId] = new ScoreGroup(attempts, success);
        }
        else
        {
            ScoreGroups[nameId].Attempts = attempts;
            ScoreGroups[nameId].Successes = success;
        }
    }

    /// <summary>
    /// Returns a fraction rounded to four decimals, not a value scaled to 100; for example, 2
    /// successes of 3 attempts gives 0.6667. Zero attempts returns 0 instead of dividing, and an
    /// absent key throws KeyNotFoundException.
    /// </summary>
    public float GetSuccessPercentage(byte nameId)
    {
        if (ScoreGroups[nameId].Attempts == 0)
            return 0;

        float percentage = (float)ScoreGroups[nameId].Successes / (float)ScoreGroups[nameId].Attempts;
        return (float)Math.Round(percentage, 4);
    }
}
