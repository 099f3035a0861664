// What a touch turned out to be: a horizontal swipe or a vertical scroll.
public enum GestureType
{
	None,
	Swipe,
	Scroll
}
