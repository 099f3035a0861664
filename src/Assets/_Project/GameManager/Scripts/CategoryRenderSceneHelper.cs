/*
 * Lazily creates one shared item-rendering scene from the ItemRenderFabric prefab in Resources and
 * forwards icon requests to it. Each icon is rendered at 320 by 320 after any GymItem on the
 * object has had its arrows hidden. StopRenderingItem destroys the scene, and the next request
 * recreates it.
 */
using UnityEngine;

public class CategoryRenderSceneHelper
{
    static string RenderSceneResourcePath = "ItemRenderFabric";

    static private ImageRendererScene renderScene;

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

    public static string RenderItem(long imageID, GameObject itemGO, string itemSavePath, IconManager.IconReceiver doneCallBack)
    {
        // Arrows are hidden before rendering so they do not appear in the saved icon. Objects
        // without a GymItem are rendered as they are.
        HideItemArrows(itemGO);
        return RenderScene.RenderObjectToImage(imageID, itemGO, itemSavePath, doneCallBack, true, false, 320, 320, false);
    }

    public static void StopRenderingItem()
    {
        if (renderScene != null)
        {
            Object.Destroy(renderScene.gameObject);
            renderScene = null;
        }
    }

    static void HideItemArrows(GameObject itemGO)
    {
        GymItem gymItem = itemGO.GetComponent<GymItem>();
        if (gymItem != null) gymItem.HideArrows();
    }
}
