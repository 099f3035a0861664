/*
 * Builds a display model of a fight: FightData holds rounds, FightRounds holds steps, FightSteps
 * holds per-fighter stats, and FightStepStats copies each fighter's values. Real fights come from
 * DTOs, with move names, outcomes and durations looked up in storage grids; red stats are tied to
 * challengerId and blue stats to opponentId. Scripted fights come from FakeFight moves instead.
 * The FightDTO constructor of FightData stores only the ID, win type and DTO, and leaves
 * FightRounds empty for the caller to fill.
 */
using Common.Models.StorageModels.GridStorageItems;
using Common.Operations.DataTransferObjects;
using System.Collections.Generic;
using Common.Enums;
using Obravel.Storage;
using Obravel.Logger;

public class FightData
{
    /// <summary>
    /// Cache for TotalFightTime, where 0 means not yet computed.
    /// </summary>
    int totalFightTime = 0;

    public FightData()
    {
        FightRounds = new List<FightRounds>();
    }

    public FightData(FightDTO fightData)
    {
        FightRounds = new List<FightRounds>();
        fightDTO = fightData;
        ID = fightData.Id;
        WinTypeId = fightData.WinTypeId;
    }

    /// <summary>
    /// Puts all fake moves into a single round. Each step's situation is the end state of the move
    /// before it, and the first step starts standing.
    /// </summary>
    public FightData(FakeFight fakeFight)
    {
        FightRounds = new List<FightRounds>();
        WinTypeId = (byte)fakeFight.WinType;
        FightRounds.Add(new FightRounds());
        int i = 0;
        foreach (FakeFightMove move in fakeFight.FightMoves)
        {
            if (i > 0)
                FightRounds[0].FightSteps.Add(new FightSteps(move, (byte)fakeFight.FightMoves[i - 1].endStateEnum));
            else
                FightRounds[0].FightSteps.Add(new FightSteps(move, (byte)(Situation.standing)));
            ++i;
        }
    }

    public long ID { get; private set; }
    public byte WinTypeId { get; private set; }
    /// <summary>
    /// Enum name of the win type; a byte with no matching FightResultTypesEnum member prints as its
    /// number.
    /// </summary>
    public string WinType { get { return ((FightResultTypesEnum)WinTypeId).ToString(); } }
    public int TotalFightTime
    {
        get
        {
            // Sums round lengths on the first read and caches the result, so rounds added
            // afterwards are not counted. A total of zero is recomputed on every read and stays
            // zero.
            if (totalFightTime == 0)
            {
                foreach (FightRounds round in FightRounds)
                {
                    totalFightTime += round.FightLengthSeconds;
                }
            }
            return totalFightTime;
        }
    }
    public List<FightRounds> FightRounds { get; private set; }
    public FightDTO fightDTO { get; private set; }
}

public class FightRounds
{
    public int FightLengthSeconds;

    public FightRounds() { FightSteps = new List<FightSteps>(); }

    public FightRounds(FightRoundDTO fightRoundDTO, FightDTO fightData, long challengerId, long opponentId)
    {
        FightSteps = new List<FightSteps>();

        foreach (FightStepDTO step in fightRoundDTO.GetSteps())
        {
            var fightSteps = new FightSteps(step, fightData, challengerId, opponentId);
            FightSteps.Add(fightSteps);
        }

        // Rounds seconds to the nearest whole number by adding 0.5 and truncating; for example,
        // 179.6 becomes 180 and 179.4 becomes 179.
        FightLengthSeconds = (int)((fightRoundDTO.Time) +0.5f);
        // Clamps the length to the configured round_max_time, rounded the same way, and logs a
        // warning with the raw time when that limit is exceeded.
        if (FightLengthSeconds > (int)(Storage.GetGrid<ConfigGSI>().Get(ConfigTypes.round_max_time).Value + 0.5f))
        {
            Log.w("[Fight rounds] the round time {0} is bigger then the max round time", fightRoundDTO.Time);
            FightLengthSeconds = (int)(Storage.GetGrid<ConfigGSI>().Get(ConfigTypes.round_max_time).Value + 0.5f);
        }
    }

    public List<FightSteps> FightSteps { get; private set; }

    /// <summary>
    /// Stays null until AddScoreGroup first runs. Adding an existing name overwrites its counts
    /// rather than adding to them.
    /// </summary>
    public Dictionary<string, ScoreGroup> ScoreGroups { get; private set; }

    public void AddScoreGroup(string name, int attempts, int success)
    {
        if (ScoreGroups == null)
            ScoreGroups = new Dictionary<string, ScoreGroup>();

        if (!ScoreGroups.ContainsKey(name))
        {
            ScoreGroups[name] = new ScoreGroup(attempts, success);
        }
        else
        {
            ScoreGroups[name].Attempts = attempts;
            ScoreGroups[name].Successes = success;
        }
    }
}

public class FightSteps
{
    /// <summary>
    /// Only the first stat of a step decides AttackerId and DefenderId; later stats are still added
    /// but do not change them.
    /// </summary>
    bool setAttackerId = true;

    public FightSteps() { FightStepStats = new List<FightStepStats>(); }

    public FightSteps(FightStepDTO fightStepDTO, FightDTO fightData, long challengerId, long opponentId)
    {
        ID = fightData.Id;
        // -1 marks a step with no damage value, which keeps it distinct from a real zero.
        Damage = fightStepDTO.Damage == null ? -1 : fightStepDTO.Damage.Value;
        MoveOutcome = Storage.GetGrid<MoveOutcomeTypeGSI>().Get(fightStepDTO.MoveOutcomeTypeId).NameEN;
        MoveName = Storage.GetGrid<MoveGSI>().Get(fightStepDTO.StorageMoveId).NameEN;
        MoveDuration = Storage.GetGrid<MoveGSI>().Get(fightStepDTO.StorageMoveId).MoveDuration;
        FightStepStats = new List<FightStepStats>();

        foreach (FightStepStatsDTO fightStepStatsDTO in fightStepDTO.GetStats())
        {
            // Ties each stat to a fighter by corner, red to challengerId and blue to opponentId.
            // It also passes the step's damage and uses the stat's initiative as the attacker
            // flag.
            FightStepStats.Add(new FightStepStats(fightStepStatsDTO, (!fightStepStatsDTO.IsRed) ? opponentId : challengerId, (int?)fightStepDTO.Damage, fightStepStatsDTO.Initiative));

            if (setAttackerId)
            {
                setAttackerId = false;

                // If the first stat is red with initiative, the challenger attacks; red without
                // initiative means the opponent attacks. Blue reverses this, so blue with
                // initiative makes the opponent the attacker.
                if (fightStepStatsDTO.IsRed)
                {
                    if (fightStepStatsDTO.Initiative)
                    {
                        AttackerId = challengerId;
                        DefenderId = opponentId;
                    }
                    else
                    {
                        AttackerId = opponentId;
                        DefenderId = challengerId;
                    }
                }
                else
                {
                    if (fightStepStatsDTO.Initiative)
                    {
                        AttackerId = opponentId;
                        DefenderId = challengerId;
                    }
                    else
                    {
                        AttackerId = challengerId;
                        DefenderId = opponentId;
                    }
                }
            }
        }
    }
    public FightSteps(Move move) : this() { MoveName = move.ToString(); }
    public FightSteps(FakeFightMove fakeMove, byte situationID) : this()
    {
        MoveOutcome = fakeMove.outcomeStateEnum.ToString();
        MoveName = fakeMove.moveStateEnum.ToString();
        // Uses the fake move's enum value, cast to byte, as the MoveGSI key.
        MoveDuration = Storage.GetGrid<MoveGSI>().Get((byte)fakeMove.moveStateEnum).MoveDuration;
        // Copies the move's damage into both fake stat entries, which changes the FakeFightMove
        // itself. The move must carry at least two entries, and both get the same situation.
        fakeMove.moveStats[0].Damage = fakeMove.moveStats[1].Damage = fakeMove.Damage;
        FightStepStats.Add(new FightStepStats(fakeMove.moveStats[0], situationID));
        FightStepStats.Add(new FightStepStats(fakeMove.moveStats[1], situationID));
    }

    public long ID { get; set; }
    public long AttackerId { get; set; }
    public long DefenderId { get; set; }
    public string MoveName { get; set; }
    public string MoveOutcome { get; set; }
    public float MoveDuration { get; set; }
    public float Damage { get; set; }
    public List<FightStepStats> FightStepStats { get; private set; }
}

public class FightStepStats
{
    public FightStepStats() { }
    public FightStepStats(FightStepStatsDTO fightStepStats, long fighterId, int? damage, bool isAttacker)
    {
        FighterID = fighterId;
        IsAttacker = isAttacker;
        fightStepStatsDTO = fightStepStats;
        IsRed = fightStepStats.IsRed;
        SituationId = fightStepStats.SituationId;
        Submission = fightStepStats.Submission;
        SubmissionLevel = fightStepStats.SubmissionLevel;
        Energy = fightStepStats.Energy;
        Health = fightStepStats.Health;
        Initiative = fightStepStats.Initiative;
        InDaze = fightStepStats.InDaze;

        // Null or non-positive damage becomes 0, so the -1 no-damage marker from FightSteps never
        // appears here as a negative value.
        this.damage = (damage != null && (float?)damage > 0) ? (int)damage : 0f;
    }
    public FightStepStats(FakeMoveStats fakeStats, byte situationId)
    {
        IsRed = fakeStats.IsRed;
        // Writes the situation back into the fake stats object as well as into this one.
        SituationId = fakeStats.SituationId = situationId;
        Submission = fakeStats.Submission;
        SubmissionLevel = fakeStats.SubmissionLevel;
        Energy = fakeStats.Energy;
        Health = fakeStats.Health;
        Initiative = fakeStats.Initiative;
        // Fake stats treat having initiative as being the attacker.
        IsAttacker = fakeStats.Initiative;
        InDaze = fakeStats.InDaze;
        damage = fakeStats.Damage;
    }

    public long FighterID { get; private set; }
    public FightStepStatsDTO fightStepStatsDTO { get; private set; }
    public float damage { get; private set; }
    public bool IsAttacker { get; private set; }
    public bool IsRed { get; private set; }
    public byte SituationId { get; private set; }
    public bool Submission { get; private set; }
    public byte SubmissionLevel { get; private set; }
    public int Energy { get; private set; }
    public float Health { get; private set; }
    public bool Initiative { get; private set; }
    public bool InDaze { get; private set; }
}
