/*
 * Serializable fighter profile whose public fields hold raw record counts, with read-only
 * properties deriving totals and rates from them.
 */
using System.Collections.Generic;

[System.Serializable]
public class FighterSimpleDataJson
{
    public long ID;
    public string Name;
    public string Surname;
    public List<byte> FighterAppearance;
    public int KOWinsCount;
    public int SubmissionWinsCount;
    public int DecWinsCount;
    public int LoosesCount;
    public int DrawsCount;
    public byte Level;
    public int TotalSkillPoints;
    public byte NationalityID;
    public byte CityID;
    public byte Age;
    public byte Height;
    public byte Weight;
    public string Association;
    public bool isProfessional;
    public int MaxHealth;

    public string FullName { get { return string.Format("{0} {1}", Name, Surname); } }

    /// <summary>
    /// Wins are KO, submission and decision wins; games add losses and draws to that.
    /// </summary>
    public int TotalWins { get { return DecWinsCount + KOWinsCount + SubmissionWinsCount; } }
    int TotalGames { get { return TotalWins + LoosesCount + DrawsCount; } }

    /// <summary>
    /// Rates are fractions from 0 to 1, not percentages, and return 0 when the divisor is zero; the
    /// 1f factor forces float division. Example: 3 KO, 1 submission, 0 decision wins, 2 losses and
    /// 2 draws give 4 wins of 8 games, so WinsPersentage is 0.5 and KOWinsPersentage is 0.75.
    /// </summary>
    public float WinsPersentage { get { return TotalGames == 0 ? 0f : (1f * TotalWins) / TotalGames; } }
    public float KOWinsPersentage { get { return TotalWins == 0 ? 0f : (1f * KOWinsCount) / TotalWins; } }
    public float SubmissionWinsPersentage { get { return TotalWins == 0 ? 0f : (1f * SubmissionWinsCount) / TotalWins; } }
    public float DecWinsPersentage { get { return TotalWins == 0 ? 0f : (1f * DecWinsCount) / TotalWins; } }

    /// <summary>
    /// Losses and draws are divided by all games, while the win-type rates above are divided by
    /// wins only.
    /// </summary>
    public float LosesPersentage { get { return TotalGames == 0 ? 0f : (1f * LoosesCount) / TotalGames; } }
    public float DrawsPersentage { get { return TotalGames == 0 ? 0f : (1f * DrawsCount) / TotalGames; } }
}
