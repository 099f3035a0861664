/// <summary>
/// Visual state of a tab element.
/// </summary>
public enum TabElementState
{
    notDefined = 0,
    normal = 1,
    selected = 2,
    inactive = 3
}
