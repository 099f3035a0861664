// How a training cell matches one part (fighter, training, trainer, item) of the current selection.
public enum CompabilityState
{
    NONE,
    COMPATIBLE,
    MISMATCH,
    MISSING
}
