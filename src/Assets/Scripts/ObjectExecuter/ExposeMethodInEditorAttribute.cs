/*
 * Declares a marker attribute with no members, which can only be applied to methods.
 */
using System;

namespace ObjectExecuter
{
	[AttributeUsage(AttributeTargets.Method)]
	public class ExposeMethodInEditorAttribute : Attribute
	{
	}
}
