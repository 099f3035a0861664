/*
 * Contract for mapping bundle names to URLs or file names, getting and freeing AssetBundles, and
 * reporting exceptions.
 */
using System;
using UnityEngine;

namespace ILinkLib
{
	public interface IAssetBundleRetriever
	{
		event Action<Exception> CustomExceptionHandler;
		string BundleNameToUrl(string bundleName);

		string BundleNameToFileName(string bundleName);

		AssetBundle GetBundle(string name);

		void FreeBundle(string name);

		void DoHandleException(Exception ex);
	}
}
