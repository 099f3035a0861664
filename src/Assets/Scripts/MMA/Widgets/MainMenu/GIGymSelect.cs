/// <summary>
/// A gym selection button that uses GIBigSelect behaviour unchanged and declares no members of its
/// own.
/// </summary>
public class GIGymSelect : GIBigSelect
{
}
