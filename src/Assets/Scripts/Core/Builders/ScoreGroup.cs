/// <summary>
/// Mutable pair of attempt and success counts for one move group.
/// </summary>
public class ScoreGroup
{
    public ScoreGroup(int attemptsNum, int successNum)
    {
        Attempts = attemptsNum;
        Successes = successNum;
    }

    public int Attempts { get; set; }
    public int Successes { get; set; }
}
