using System.IO;
using UnityEngine;

namespace BundleLoaderLib
{
	public static class BundleDownloadInternal
	{
		// Folder where downloaded asset bundles are kept.
		public static string GetLocalStoragePath()
		{
			// persistentDataPath keeps files between app runs, so downloaded bundles stay on the
			// device.
			return Path.Combine(Application.persistentDataPath, "Bundles");
		}
	}
}
