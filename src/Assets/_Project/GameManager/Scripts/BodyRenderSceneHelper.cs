/*
 * Lazily creates one shared body-rendering scene by instantiating the BodyRenderFabric prefab from
 * Resources, then forwards each static render request to its ImageRendererScene component.
 * StopRenderingPortrait destroys that instance and clears the reference, so the next call creates
 * a new one. Single-object real-time renders are sized by the current quality setting, while the
 * two-object overload always uses 650 by 650.
 */
using UnityEngine;

public class BodyRenderSceneHelper
{
    static string RenderSceneResourcePath = "BodyRenderFabric";

    static private ImageRendererScene renderScene;

	/// <summary>
	/// The instance is created on first access, and again after StopRenderingPortrait has cleared
	/// it.
	/// </summary>
	static ImageRendererScene RenderScene
	{
		get
		{
			if (renderScene == null)
			{
				renderScene = Object.Instantiate(Resources.Load<GameObject>(RenderSceneResourcePath)).GetComponent<ImageRendererScene>();
			}
			return renderScene;
		}
	}

	public static RenderTexture RealTimeRenderItem(GameObject itemGO, bool _spin = false, string customBoneFocus = null)
	{
		return RenderScene.StartRenderObjectRealtime(itemGO, _spin, true, RTDimension(), RTDimension(), customBoneFocus);
	}

	public static RenderTexture RealTimeRenderItem(GameObject itemGOa, GameObject itemGOb, bool _spin = false, string customBoneFocus = null)
	{
		return RenderScene.StartRenderObjectRealtime(itemGOa, itemGOb, _spin, true, 650, 650, customBoneFocus);
	}

	public static string RenderPortrait(long imageID, GameObject itemGO, string itemSavePath, IconManager.IconReceiver doneCallBack)
	{
		return RenderScene.RenderObjectToImage(imageID, itemGO, itemSavePath, doneCallBack, true, true, 512, 512, false);
	}

	public static void StopRenderingPortrait()
	{
		if (renderScene != null)
		{
			Object.Destroy(renderScene.gameObject);
			renderScene = null;
		}
	}

    /// <summary>
    /// Also creates the scene if none exists yet.
    /// </summary>
    public static RenderTexture GetActiveRT()
    {
        return RenderScene.GetActiveRT();
    }

    /// <summary>
    /// Maps quality to a square texture edge: LOW gives 600, MEDIUM gives 800 and HIGH gives 1000.
    /// Any other level leaves the value at 0.
    /// </summary>
    static int RTDimension()
	{
		int value = 0;
		switch (GameManager.Instance.currentQuality)
		{
			case QualitySettingLevels.LOW:
				value = 600;
				break;
			case QualitySettingLevels.MEDIUM:
				value = 800;
				break;
			case QualitySettingLevels.HIGH:
				value = 1000;
				break;
		}
		return value;
	}
}
