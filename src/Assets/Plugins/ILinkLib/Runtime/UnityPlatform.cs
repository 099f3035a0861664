/*
 * Target platforms, with UNDEFINED as the zero value, so default(UnityPlatform) is UNDEFINED.
 */
using UnityEngine;

namespace ILinkLib
{
	public enum UnityPlatform
	{
		UNDEFINED = 0,
		IOS = 1,
		ANDROID = 2,
		WP = 3,
	}
}
