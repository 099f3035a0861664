/*
 * Holds one fighter's data for a fight screen, built from a fight and that fighter's info. The
 * constructor copies max health, max energy, record text and points-win count once, and builds one
 * score breakdown per round plus one for the whole match. The identity and win properties read
 * through FighterInfo on every access instead.
 */
using System.Collections.Generic;
using Assets.Scripts.User;
using Common.Operations.DataTransferObjects;


public class ParticipantData
{
    public List<BreakdownScore> RoundsBreakdown = new List<BreakdownScore>();
    public BreakdownScore MatchBreakdown = new BreakdownScore();

    public ParticipantData(FightDTO data, FighterInfo fighterInfo)
    {
        FighterInfo = fighterInfo;
        MaxHp = fighterInfo.fighterSimpleDTO.MaxHealth;
        MaxEnergy = fighterInfo.fighterSimpleDTO.MaxEnergy;
        Record = fighterInfo.fighterSimpleDTO.GetProfessionalRecordString();
        // Replaces the initializer's list, so with zero rounds the list is simply empty.
        RoundsBreakdown = new List<BreakdownScore>();
        // Entries follow the order GetRounds returns, so index i is the i-th round.
        foreach (FightRoundDTO fightRoundDTO in data.GetRounds())
        {
            RoundsBreakdown.Add(new BreakdownScore(data, fighterInfo, fightRoundDTO));
        }
        Decision = FighterInfo.fighterSimpleDTO.PointsWins();
        // The two-argument constructor gives the match-wide breakdown rather than a per-round one.
        MatchBreakdown = new BreakdownScore(data, fighterInfo);
    }

    /// <summary>
    /// These getters are not cached, so they reflect the current FighterInfo data rather than the
    /// values copied at construction.
    /// </summary>
    public long ID { get { return FighterInfo.ID; } }
    public string FirstName { get { return FighterInfo.fighterSimpleDTO.Info.GetFighterInfo().FirstName; } }
    public string LastName { get { return FighterInfo.fighterSimpleDTO.Info.GetFighterInfo().LastName; } }
    public int Age { get { return FighterInfo.fighterSimpleDTO.Info.GetFighterInfo().Age; } }
    public int Weight { get { return FighterInfo.fighterSimpleDTO.Info.GetFighterInfo().Weight; } }
    public int Height { get { return FighterInfo.fighterSimpleDTO.Info.GetFighterInfo().Height; } }
    public int KoTko { get { return FighterInfo.fighterSimpleDTO.KoTkoWins(); } }
    public int Submission { get { return FighterInfo.fighterSimpleDTO.SubmissionWins(); } }
    public int Skillpoints { get { return FighterInfo.fighterSimpleDTO.Skills; } }

    public int Decision { get; set; }
    public string Record { get; set; }
    public int MaxEnergy { get; set; }
    public int MaxHp { get; set; }
    public FighterInfo FighterInfo { get; private set; }
    private void SetBreakDown() { }
}
