/*
 * Two post-build contracts: a task given the target platform, built-project path and queue index,
 * and a hook given only a path.
 */
using ILinkLib;
using UnityEngine;


namespace PostBuildLib
{
	public interface IPostBuildTask
	{
		/// <summary>
		/// Callers that omit queueIndex pass 1.
		/// </summary>
		void Invoked(UnityPlatform target, string pathToBuiltProject, int queueIndex = 1);
	}
	
	public interface IPostBuildAttribute
	{
		void OnPostProcess (string path);
	}
}
