/*
 * Runs the post-build scripts declared as IPostBuildAttribute on the calling assembly, only for
 * iOS builds, passing each the built project path. The private constructor means the one instance
 * is the Singleton built by the static constructor.
 */
#region Usings
using System;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Reflection;
using System.Collections.Generic;
using ILinkLib;
#endregion

namespace PostBuildLib
{
	/// <summary>
	/// runs the post-build attributes declared on the calling assembly
	/// </summary>
	public class DefaultPostBuildAction : IPostBuildTask
	{
		static DefaultPostBuildAction()
		{
			Singleton = new DefaultPostBuildAction();
		}

		DefaultPostBuildAction()
		{
		}

		public static DefaultPostBuildAction Singleton { get; private set; }

		#region IPostBuildTask implementation

		/// <summary>
		/// NoInlining keeps this method in its own stack frame, so GetCallingAssembly reports the
		/// caller's assembly and not the one it might be inlined into.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Invoked(ILinkLib.UnityPlatform target, string pathToBuiltProject, int queueIndex = 1)
        {
            UnityEngine.Debug.Log("#6743 STARTING DEFAULT POST-BUILD");
            UnityEngine.Debug.LogError("#7642 INVOCATION ASSEMBLY IS " + Assembly.GetCallingAssembly().FullName);

			// For any target other than iOS this list stays empty, so only the start and done
			// messages are logged.
			var targets = new List<IPostBuildAttribute>();

			// add default post-build scripts for iOS
			if (target == UnityPlatform.IOS)
				foreach (var attr in Assembly.GetCallingAssembly().GetCustomAttributes(false))
					if (attr is IPostBuildAttribute)
						targets.Add(attr as IPostBuildAttribute);

            foreach (var attr in targets)
				try
                {
					// An exception from one attribute is logged, and the remaining attributes
					// still run.
					attr.OnPostProcess(pathToBuiltProject);
				}catch (Exception ex) {
					UnityEngine.Debug.LogException(ex);
				}

            UnityEngine.Debug.Log("#5443 DEFAULT POST-BUILD DONE");
        }
		#endregion
	}
}
