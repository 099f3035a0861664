/*
 * Enumerations for log data: release branch, platform type and log severity level.
 */
namespace LogData
{
	public enum Branch
	{
		/// <summary>
		/// None is -1, so default(Branch) is Dev, not None.
		/// </summary>
		None = -1,
		Dev = 0,
		Stage = 1,
		Beta = 2,
		Live = 3,
	}
	public enum PlatformType
	{
		Android = 0,
		iOS = 1,
		UnityEditor = 2,
	}
	public enum LogLevel
	{
		Information = 0,
		Warning = 1,
		Error = 2,
		Crash = 3,
	}
}
