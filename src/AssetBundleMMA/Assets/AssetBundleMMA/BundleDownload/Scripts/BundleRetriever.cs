#region Usings
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
#endregion

// a class to hook up ILinkLib.AssetBundle with BundleDownloadLib
public class BundleRetriever : ILinkLib.IAssetBundleRetriever
{
	#region Fields

	// static singleton
	static ILinkLib.IAssetBundleRetriever m_inst = new BundleRetriever();

	// default AssetBundleReferer struct
	struct AssetBundleReferer
	{
		#region Fields

		public AssetBundle bundle;
		public uint refcount;

		#endregion
	}
	// loaded bundles
	static Dictionary<string, BundleRetriever.AssetBundleReferer> m_loadedBundles;


	#endregion

	#region Constructors

	public BundleRetriever()
	{

	}

	#endregion

	#region Properties

	// get singleton instance
	public static ILinkLib.IAssetBundleRetriever Instance
	{
		get { return m_inst; }
	}

	// IAssetBundleReriever get base url
	public string BaseURL
	{
		// Empty when no download factory is registered, so URLs are then just the bundle name plus
		// ".zip": "ui" gives "ui.zip".
		get
		{
			// try to get base url
			return ILinkLib.DefaultValueProvider<Func<ILinkLib.IRTBundleDownload>>.Value != null ? ILinkLib.DefaultValueProvider<Func<ILinkLib.IRTBundleDownload>>.Value().BaseURL : string.Empty;
		}
	}

	#endregion

	#region Events

	// custom exception handler event
	public event Action<Exception> CustomExceptionHandler;

	#endregion

	#region Methods

	// convert bundle name into cached file name
	public string BundleNameToFileName(string bundleName)
	{
		// no translation needed, bundle name is compatible with file name
		return bundleName;
	}

	// convert bundle name into URL
	public string BundleNameToUrl(string bundleName)
	{
		// append name base url get base url
		return BaseURL + bundleName + ".zip";
	}

	// free unused bundle
	public void FreeBundle(string name)
	{
		// try to find
		if (m_loadedBundles == null || !m_loadedBundles.ContainsKey(name))
		{
			// throw exception
			DoHandleException(new Exception("bundles management fuckup!"));
			// DoHandleException returns only when a custom handler is set, and this return stops
			// the lookup below from throwing.
			return;
		}

		// get AssetBundle
		AssetBundleReferer bundle = m_loadedBundles[name];

		// decrement ref counter
		bundle.refcount--;
		// AssetBundleReferer is a struct, so the changed copy must be written back or the
		// decrement is lost.
		m_loadedBundles[name] = bundle;
	}

	// clear srtorage
	static void Clear()
	{
		// for all bundles
		foreach (AssetBundleReferer reff in m_loadedBundles.Values)
		{
			// Only bundles with no outstanding references are unloaded, but every entry is removed
			// from the dictionary.
			if (reff.refcount == 0)
			{
				// unload
				reff.bundle.Unload(false);
			}
		}

		// clear
		m_loadedBundles.Clear();
	}

	// read bundle from cache
	public AssetBundle GetBundle(string name)
	{
		// if storage not created
		if (m_loadedBundles == null)
		{
			// create
			m_loadedBundles = new Dictionary<string, BundleRetriever.AssetBundleReferer>();
		}

		// referer object
		AssetBundleReferer r;

		// try to find bundle
		if (m_loadedBundles.TryGetValue(name, out r))
		{
			// bundle found, increase refcount
			r.refcount++;
			m_loadedBundles[name] = r;

			// return bundle
			return r.bundle;
		}

		// bundle not in storage :/
		AssetBundleReferer bundleRef = new AssetBundleReferer();
		bundleRef.bundle = AssetBundle.LoadFromFile(Path.Combine(BundleLoaderLib.BundleDownloadInternal.GetLocalStoragePath(), BundleNameToFileName(name)));
		// A freshly loaded bundle counts the current caller as its first reference.
		bundleRef.refcount = 1;
		m_loadedBundles[name] = bundleRef;

		// return asset
		return bundleRef.bundle;
	}

	// handle exceptions gracefully
	public void DoHandleException(Exception ex)
	{
		// call custom exception handler if avaliable
		Action<Exception> handler = CustomExceptionHandler;
		// Reading the event into a local first means an unsubscribe between the check and the call
		// cannot leave a null delegate.
		if (handler != null)
		{
			// call handler
			handler(ex);
		}
		else
		{
			// throw exception
			throw ex;
		}
	}

	#endregion
}
