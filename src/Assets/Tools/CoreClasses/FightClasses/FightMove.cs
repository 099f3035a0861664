using System;

/// <summary>
/// One step of a fight as the animation controller plays it: both fighters' animations and their timing.
/// </summary>
[Serializable]
public class FightMove
{
    public int aggressor;
    public string offensiveMoveName;
    public string defensiveMoveName;
    public float moveAnimationDuration;
    public float moveBakendDuration;
    public byte startSituation;
    public string endSituation;
}
