using System;

namespace Common.Helpers
{
	public static class FloatExt
	{
		// Halves round away from zero.
		public static float Round(this float value)
		{
			return (float)Math.Round(value, MidpointRounding.AwayFromZero);
		}
	}
}
