// What a collect icon over a gym item collects.
public enum CollectType
{
    NONE,
    GOLD,
    POPULARITY,
    TRAINING,
    TRAINING_FINISHED
}
