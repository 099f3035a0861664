namespace Common.Types
{
    // Status of a user's quest as the server sends it; the names in each pair are the same state.
    public enum QuestStatus : byte
    {
        Open = 1,
        Started = 1,
        Completed = 2,
        ReadyForConclusion = 2,
        Concluded = 3,
        Collected = 3
    }
}
