// Where a tutorial arrow stands around the widget it points at.
public enum ArrowDirections
{
	TOP,
	RIGHT,
	BOTTOM,
	LEFT
}
