/*
 * Extends IGameObjectSource with settable versions and base URLs and a start method.
 */
using UnityEngine;

namespace ILinkLib
{
	public interface IRTBundleDownload : IGameObjectSource
	{
		string VersionsUrl{ get; set; }

		string BaseURL{ get; set; }

		void DoStart();
	}
}
