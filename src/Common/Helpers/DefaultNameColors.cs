/*
 * Fixed, fully opaque RGBA colours for name text by role, with white for normal names.
 */
using UnityEngine;

namespace Assets.Common.Helpers
{
	public static class DefaultNameColors
	{
		public static readonly Color32 Normal = new Color32(255, 255, 255, 255);
		public static readonly Color32 Moderator = new Color32(129, 201, 255, 255);
		public static readonly Color32 Admin = new Color32(181, 57, 230, 255);
		public static readonly Color32 Developer = new Color32(244, 181, 91, 255);
	}
}
