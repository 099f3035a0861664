/*
 * Each value is set explicitly and with gaps, so inserting or reordering members doesn't shift the
 * keys the other members are sent under.
 */
namespace Common.Operations
{
    // Keys of the ChangePropertiesDTO entries that any response may carry.
    public enum ParameterCode : byte
    {
        AddedGymType = 155,
        AddedRestingFighters = 156,
        ChangedCountableItems = 158,
        ChangedFighterGuestCoached = 159,
        ChangedFighters = 160,
        ChangedFighterSkills = 161,
        ChangedFighterStatistics = 163,
        ChangedFighterTactics = 170,
        ChangedFighterTalents = 171,
        ChangedGym = 173,
        ChangedGymItems = 174,
        ChangedGymTrainers = 180,
        ChangedTrainings = 183,
        ChangedUserQuests = 185,
        DeletedFighterIds = 188,
        DeletedGymItemIds = 190,
        DeletedTrainingFighterIds = 191
    }
}
