public static class FighterParser
{
	// seconds to a "MM:SS" clock text
	public static string IntToMMSS(int seconds)
	{
		// Example: 125 gives "02:05". Minutes are not capped, so 6000 gives "100:00".
		return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
	}
}
