namespace Common.Enums
{
    /// <summary>
    /// Ids of the MoveOutcomeTypeGSI rows that count as a landed move (same order as MoveOutcomeEnum)
    /// </summary>
    public enum MoveOutcomeType : byte
    {
        MajorSuccess = 4,
        Success = 5
    }
}
