/// <summary>
/// Path grid cell states; zero, the C# default, is notSet for fresh cells.
/// </summary>
public enum PathGridType
{
	wasChecked = -2,
	notWalkable = -1,
	notSet = 0,
	walkable = 1	
}
