// Kinds of icons that IconManager renders, caches and stores.
public enum IconType
{
	/// <summary>
	/// The names are folder names under Icons and texture name prefixes, so renaming one orphans
	/// its stored icons.
	/// </summary>
	FighterFace,
	FighterStand,
	GymItem,
	GymType,
	CategoryFront
}
