// Compability of a training cell with the selected fighter, training, trainer and item.
public class Compability
{
    public CompabilityState FighterState;
    public CompabilityState TrainingState;
    public CompabilityState TrainerState;
    public CompabilityState ItemState;

    // A missing part makes the cell inactive, a mismatching one limits it
    public GridItem.State GetCompabilityState()
    {
        if (FighterState == CompabilityState.MISSING || TrainingState == CompabilityState.MISSING
            || TrainerState == CompabilityState.MISSING || ItemState == CompabilityState.MISSING)
        {
            return GridItem.State.inactive;
        }

        if (FighterState == CompabilityState.MISMATCH || TrainingState == CompabilityState.MISMATCH
            || TrainerState == CompabilityState.MISMATCH || ItemState == CompabilityState.MISMATCH)
        {
            return GridItem.State.limited;
        }

        return GridItem.State.normal;
    }
}
