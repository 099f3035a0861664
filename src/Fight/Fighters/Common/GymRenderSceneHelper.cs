/*
 * Keeps one render scene, built from the "GymRenderFabric" prefab on first use, and forwards
 * render calls to its ImageRendererScene with fixed size arguments. StopRenderingItem destroys the
 * scene and clears the field, so the next call builds a new one.
 */
using UnityEngine;

public class GymRenderSceneHelper
{
	private static string RenderSceneResourcePath = "GymRenderFabric";

	private static ImageRendererScene renderScene;

	private static ImageRendererScene RenderScene
	{
		get
		{
			// Unity's == also reports a destroyed scene as null, so one destroyed elsewhere is
			// rebuilt too.
			if(renderScene == null)
			{
				renderScene = Object.Instantiate<GameObject>(Resources.Load<GameObject>(RenderSceneResourcePath)).GetComponent<ImageRendererScene>();
			}
			return renderScene;
		}
	}

	public static RenderTexture RealTimeRenderItem(GameObject itemGO, bool _spin = false)
	{
		return RenderScene.StartRenderGymRealtime(itemGO, 490, 490);
	}

	public static string RenderItem(long imageID, GameObject itemGO, string itemSavePath, IconManager.IconReceiver doneCallBack)
	{
		return RenderScene.RenderGymToImage(imageID, itemGO, itemSavePath, doneCallBack, true, 587, 587);
	}

	public static void StopRenderingItem()
	{
		if(renderScene != null)
		{
			Object.Destroy(renderScene.gameObject);
			renderScene = null;
		}
	}
}
