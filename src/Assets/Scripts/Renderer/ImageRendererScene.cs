/*
 * Stages one GameObject, or a pair, in front of a dedicated camera and renders it either to a
 * saved image through CameraRender.MakeSingleShot or to a live RenderTexture through
 * StartRealtimeRendering. Each public entry point rejects null objects and then calls a Set*Scene
 * method. That method reparents the object under this scene root, may attach a Rotate spinner to
 * the camera's parent, restyles BPCML and Lightmap materials, and aims the camera. Item and
 * portrait setups also move the whole hierarchy onto sceneLayerName and cull the camera to that
 * layer. ItemsRenderSceneHelper and PortraitRenderSceneHelper each lazily instantiate one such
 * scene from a Resources prefab and destroy it on stop.
 */
using UnityEngine;

public class ImageRendererScene : MonoBehaviour {

    //These fields should be set from the prefab editor

    [SerializeField]
    string sceneLayerName; //FOR PREFAB EDITOR: These should be set to same as the layermask of the set camera, generally ItemRender. Set in inspector to warrant naming conventions.

    [SerializeField]
    protected CameraRender cameraRender;
    [SerializeField]
    protected Transform cameraFocus; //The empty transform that the camera aims at
    [SerializeField]
    protected Cubemap customCubemap;
    [SerializeField]
    protected Texture customFogMask;
    /// <summary>
    /// Assigned only when a custom bone name is given, and never cleared here. While it refers to a
    /// live transform, Update keeps re-aiming the camera at it, including during later renders that
    /// passed no bone.
    /// </summary>
    Transform head; //The head of the given character, if it has one (player, fantasypet etc)
    /// <summary>
    /// Camera local position captured in Awake. Random-angle portraits reset the camera to it
    /// before randomizing, so random offsets don't pile up across renders.
    /// </summary>
    Vector3 originalPos;

    void Awake() {	
		// Keeps the rig alive across scene loads, so the helpers' cached static instance stays
		// valid until they destroy it.
		DontDestroyOnLoad(gameObject);
        // cameraRender must already be assigned in the prefab, because it is read here before any
        // render call.
        originalPos = cameraRender.transform.localPosition;
    }

    #region Single render methods 

    //Layer type renders. These methods render the images in the calling scene to be used on different GUI elements
    public string RenderObjectToImage(long imageID, GameObject cameraScreenshotObject, string screenShotFileName, IconManager.IconReceiver doneCallBack, bool destroyOnFinish, bool portrait, int screenWidth, int screenHeight, bool randomAngle = false) {
        // A null object is logged and yields null before anything is staged. Otherwise the object
        // is staged as a portrait (never spinning, optionally at a random angle) or as an item,
        // and the string from MakeSingleShot is returned.
        if (cameraScreenshotObject == null) {
            Obravel.Logger.Log.e("Can't render the object - it's null");
            return null;
        }

        if (portrait) {
            SetPortraitScene(sceneLayerName, cameraScreenshotObject, false, null, randomAngle);
        } else {
            SetItemScene(sceneLayerName, cameraScreenshotObject, false);
        }

        return cameraRender.MakeSingleShot(imageID, cameraScreenshotObject, screenShotFileName, true, doneCallBack, destroyOnFinish, screenWidth, screenHeight);
    }

    /// <summary>
    /// Gym counterpart of RenderObjectToImage. SetGymScene always attaches a spinner, even though
    /// only one shot is taken here.
    /// </summary>
    public string RenderGymToImage(long imageID, GameObject cameraScreenshotObject, string screenShotFileName, IconManager.IconReceiver doneCallBack, bool destroyOnFinish, int screenWidth, int screenHeight) {
        if (cameraScreenshotObject == null) {
            Obravel.Logger.Log.e("Can't render the object - it's null");
            return null;
        }

        SetGymScene(cameraScreenshotObject);
        return cameraRender.MakeSingleShot(imageID, cameraScreenshotObject, screenShotFileName, true, doneCallBack, destroyOnFinish, screenWidth, screenHeight);
    }
    #endregion

    #region Realtime rendering methods

    /// <summary>
    /// Live view of a single object. The return value is whatever RenderTexture CameraRender starts
    /// rendering into, or null for a null object.
    /// </summary>
    public RenderTexture StartRenderObjectRealtime(GameObject cameraScreenshotObject, bool _spin, bool portrait, int screenWidth, int screenHeight, string customBoneFocus = null) {
        if (cameraScreenshotObject == null) {
            Obravel.Logger.Log.e("Can't render the object - it's null");
            return null;
        }


        //Layer renders. Call the items and portrait-specific scene functions depending on the given layerType
        if (portrait) {
            SetPortraitScene(sceneLayerName, cameraScreenshotObject, _spin, customBoneFocus);

            // Only portraits get their Animator switched on, so characters animate in the live
            // view; items and single shots leave it as they are.
            if (cameraScreenshotObject.GetComponent<Animator>() != null) {
                cameraScreenshotObject.GetComponent<Animator>().enabled = true;
            }
        } else {
            SetItemScene(sceneLayerName, cameraScreenshotObject, _spin);
        }

        return cameraRender.StartRealtimeRendering(screenWidth, screenHeight);
    }

    /// <summary>
    /// Live view of two objects, always staged as a portrait. Object B is mounted inside A's
    /// Calibration transform, and both Animators are enabled when present.
    /// </summary>
    public RenderTexture StartRenderObjectRealtime(GameObject cameraScreenshotObjectA, GameObject cameraScreenshotObjectB,  bool _spin, bool portrait, int screenWidth, int screenHeight, string customBoneFocus = null) {
        if (cameraScreenshotObjectA == null || cameraScreenshotObjectB == null) {
            Obravel.Logger.Log.e("Can't render the object - it's null");
            return null;
        }

        SetPortraitScene(sceneLayerName, cameraScreenshotObjectA, cameraScreenshotObjectB, _spin, customBoneFocus);
        if (cameraScreenshotObjectA.GetComponent<Animator>() != null) {
            cameraScreenshotObjectA.GetComponent<Animator>().enabled = true;
        }
        if (cameraScreenshotObjectB.GetComponent<Animator>() != null) {
            cameraScreenshotObjectB.GetComponent<Animator>().enabled = true;
        }

        return cameraRender.StartRealtimeRendering(screenWidth, screenHeight);
    }

    /// <summary>
    /// Forwards to CameraRender so callers can fetch the texture of a render that is already
    /// running.
    /// </summary>
    public RenderTexture GetActiveRT() {
        return cameraRender.GetActiveRT();
    }
    #endregion

    /// <summary>
    /// Live gym view; the spinner and camera distance come from SetGymScene.
    /// </summary>
    public RenderTexture StartRenderGymRealtime(GameObject cameraScreenshotObject, int screenWidth, int screenHeight) {
        if (cameraScreenshotObject==null) {
            Obravel.Logger.Log.e("Can't render the object - it's null");
            return null;
        }

        SetGymScene(cameraScreenshotObject);
        return cameraRender.StartRealtimeRendering(screenWidth, screenHeight);
    }

    void SetItemScene(string layerName, GameObject cameraScreenshotObject, bool _spin) {
        DontDestroyOnLoad(cameraScreenshotObject); //We only need this root object to work on the scene
        // The object is placed at this scene root's origin, so the prefab's camera and focus are
        // positioned relative to it.
        cameraScreenshotObject.transform.SetParent(gameObject.transform);
        cameraScreenshotObject.transform.localPosition = Vector3.zero;

        // The Rotate component goes on the camera's parent, so turning that parent swings the
        // camera around it. Items pass 0.25 on Y, while portraits and gyms pass 0.5.
        if (_spin) {
            cameraRender.transform.parent.gameObject.AddComponent<Rotate>();
            cameraRender.transform.parent.gameObject.GetComponent<Rotate>().Init(new Vector3(0, 0.25f, 0), false);
        }

        //Choose initial material for items created by 3ds max into the Unity5 project an et. al. These all have the same item shader.
        MeshRenderer mr = cameraScreenshotObject.GetComponentInChildren<MeshRenderer>();

        // Only the first MeshRenderer found (the object itself, then its children) is restyled,
        // and one must exist or this check throws. Reading .material gives the renderer its own
        // material instance, so the shared asset is left untouched.
        if (mr.material.shader.name.Contains("BPCML")) {
            if (customCubemap != null) {
                mr.material.SetTexture("_Cube", customCubemap);
            }
            if (customFogMask != null) {
                mr.material.SetTexture("_FogCloudTex", customFogMask);
            }

            // The cubemap is anchored at this scene root's local position, with w set to 0 and a
            // fixed scale of 10 on each axis.
            mr.material.SetVector("_CubemapPosition", new Vector4(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z, 0));
			mr.material.SetVector ("_CubemapScale", new Vector4(10,10,10,1));

            mr.material.SetColor("_FogColor", new Color32(158, 170, 184, 101 ));
        }

        //Adjust camera position relative to size of the item.
        Vector3 meshSize = cameraScreenshotObject.GetComponentInChildren<MeshFilter>().mesh.bounds.size;

        // The size comes from the first MeshFilter's mesh bounds, which are in mesh space and
        // ignore the transform's scale. A zero size leaves the camera where the prefab placed it.
        if (meshSize != Vector3.zero) {
            //set camera position based on extends
            float cameraZ = CameraDistance(meshSize);
            // The camera sits half the mesh height plus 4 above the origin. For a size of (1, 2,
            // 1) that is Y = 5 and Z = CameraDistance = 4.3.
            float cameraY = meshSize.y / 2f + 4;
            cameraRender.transform.localPosition = new Vector3(0, cameraY, cameraZ);
        }


        // The focus moves to the object's pivot and then up by half the mesh height along the
        // focus's own up axis. For a mesh with its pivot at its base, this aims the camera at its
        // middle.
        cameraFocus.position = cameraScreenshotObject.transform.position;
        cameraFocus.Translate(0f, meshSize.y / 2.0f, 0f); //center it on the bounds
        cameraRender.transform.LookAt(cameraFocus);

        // Builds a culling mask with a single layer bit, so the camera draws only that layer. For
        // layer 8 the mask is 256.
        cameraRender.GetComponent<Camera>().cullingMask = 1 << LayerMask.NameToLayer(layerName);

        // Every descendant has to be on the layer, or children would be culled out of the shot.
        SetLayerRecursively(cameraScreenshotObject, LayerMask.NameToLayer(layerName));
    }

    /// <summary>
    /// Sum of the three extents plus 0.3 times the width-to-height and depth-to-height ratios, so
    /// flat items are pushed further back. For (1, 2, 1) the result is 4 + 0.3 × (0.5 + 0.5) = 4.3;
    /// for (2, 1, 2) it is 5 + 0.3 × 4 = 6.2.
    /// </summary>
    float CameraDistance(Vector3 itemSize) {
        return itemSize.x + itemSize.y + itemSize.z + 0.3f * (itemSize.x / itemSize.y + itemSize.z / itemSize.y);
    }

    void SetPortraitScene(string layerName, GameObject cameraScreenshotObject, bool _spin, string _customBoneFocus = null, bool randomAngle=false) {
        DontDestroyOnLoad(cameraScreenshotObject); //We only need this root object to work on the scene
        cameraScreenshotObject.transform.SetParent(gameObject.transform);
        cameraScreenshotObject.transform.localPosition = Vector3.zero;

        if (_spin) {
            cameraRender.transform.parent.gameObject.AddComponent<Rotate>();
            cameraRender.transform.parent.gameObject.GetComponent<Rotate>().Init(new Vector3(0, 0.5f, 0), false);
        }

        // Portraits are restyled with rim set, so every matching MeshRenderer, and each
        // SkinnedMeshRenderer using a BPCML shader, ends up with the RimLight shader.
        PrepareRenderers(cameraScreenshotObject, false, true);

        // Resetting to originalPos first keeps earlier random heights from stacking. The camera's
        // parent then gets a random yaw from Random.Range(5, -18), and Util.RandomizeHeight is
        // applied to the camera with 1.5 and 2.0.
        if (randomAngle) {
            cameraRender.transform.localPosition = originalPos;
            cameraRender.transform.parent.localEulerAngles = new Vector3(0, Random.Range(5,-18), 0);
            Util.RandomizeHeight(cameraRender.transform, 1.5f, 2.0f);
        }

        // Portrait setups never move cameraFocus themselves, so the aim comes from the prefab
        // unless Update later follows a bone.
        cameraRender.transform.LookAt(cameraFocus);

        // If no bone is named, head keeps whatever value it already had.
        if (_customBoneFocus != null) {
            head = Util.FindDeepChild(cameraScreenshotObject.transform, _customBoneFocus);
        }

        cameraRender.GetComponent<Camera>().cullingMask = 1 << LayerMask.NameToLayer(layerName);
        SetLayerRecursively(cameraScreenshotObject, LayerMask.NameToLayer(layerName));
    }

    void SetPortraitScene(string layerName, GameObject cameraScreenshotObjectA, GameObject cameraScreenshotObjectB, bool _spin, string _customBoneFocus=null) {
        DontDestroyOnLoad(cameraScreenshotObjectA); //We only need this root object to work on the scene
        DontDestroyOnLoad(cameraScreenshotObjectB);

        cameraScreenshotObjectA.transform.SetParent(gameObject.transform);

        //Let's not mess around with the calibrated setup
        Transform calibration = Util.FindDeepChild(cameraScreenshotObjectA.transform, "Calibration");
        // A new CalibrationMover is inserted between Calibration and its former parent and then
        // reset. Calibration keeps its own calibrated local transform while the mover carries any
        // change. A must contain a transform named Calibration.
        GameObject calibrationMover = new GameObject("CalibrationMover");
        calibrationMover.transform.SetParent(calibration.parent);
        calibration.SetParent(calibrationMover.transform);
        Util.ResetTransform(calibrationMover.transform);

        // B is parented under Calibration and reset, and its direct child named Root is forced
        // back to unit scale. B must therefore have such a child.
        cameraScreenshotObjectB.transform.parent = calibration;
        Util.ResetTransform(cameraScreenshotObjectB.transform);
        cameraScreenshotObjectB.transform.Find("Root").localScale = Vector3.one;

        // Both objects are zeroed in their own parent's space: B relative to Calibration, A
        // relative to this scene root.
        Vector3 originPos = Vector3.zero;
        cameraScreenshotObjectB.transform.localPosition = originPos;
        cameraScreenshotObjectA.transform.localPosition = originPos;

        if (_spin) {
            cameraRender.transform.parent.gameObject.AddComponent<Rotate>();
            cameraRender.transform.parent.gameObject.GetComponent<Rotate>().Init(new Vector3(0, 0.5f, 0), false);
        }

        // A keeps its shaders and only gets environment settings. B is switched to the Spectral
        // shader and tinted, and neither object gets rim light.
        PrepareRenderers(cameraScreenshotObjectA);
        PrepareRenderers(cameraScreenshotObjectB, true);

        cameraRender.transform.LookAt(cameraFocus);

        // The followed bone is looked up in A only.
        if (_customBoneFocus != null) {
            head = Util.FindDeepChild(cameraScreenshotObjectA.transform, _customBoneFocus);
        }

        cameraRender.GetComponent<Camera>().cullingMask = 1 << LayerMask.NameToLayer(layerName);
        SetLayerRecursively(cameraScreenshotObjectA, LayerMask.NameToLayer(layerName));
        SetLayerRecursively(cameraScreenshotObjectB, LayerMask.NameToLayer(layerName));
    }

    /// <summary>
    /// Applies this scene's cubemap, fog mask, cubemap placement and fog values to materials whose
    /// shader name contains BPCML or Lightmap. _FogHeight is twice the root's local Y, so Y = 3
    /// gives 6.
    /// </summary>
    void PrepareRenderers(GameObject cameraScreenshotObject, bool spectral = false, bool rim = false) {
        MeshRenderer[] mrs = cameraScreenshotObject.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer mr in mrs) {
            if (mr != null) {
                if (mr.material.shader.name.Contains("BPCML") || mr.material.shader.name.Contains("Lightmap")) {
                    if (customCubemap != null) {
                        mr.material.SetTexture("_Cube", customCubemap);
                    }
                    if (customFogMask != null) {
                        mr.material.SetTexture("_FogCloudTex", customFogMask);
                    }

                    mr.material.SetVector("_CubemapPosition", new Vector4(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z, 0));
                    mr.material.SetVector("_CubemapScale", new Vector4(10, 10, 10, 1));

                    mr.material.SetColor("_FogColor", new Color32(158, 170, 184, 101));
                    mr.material.SetFloat("_FogHeight", transform.localPosition.y * 2);

                    // When both spectral and rim are set, the rim shader is applied last and wins,
                    // while the spectral tint colour stays on the material.
                    if (spectral) {
                        mr.material.shader = Shader.Find("mmaManager/BPCML Spectral");
                        mr.material.color = UIstandardColors.Spectral();
                    }
                    if (rim) {
                        mr.material.shader = Shader.Find("mmaManager/BPCML RimLight");
                    }
                }
            }
        }

        SkinnedMeshRenderer[] smrs = cameraScreenshotObject.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer smr in smrs) {
            // Skinned renderers differ from mesh renderers: only BPCML materials get the shader
            // swaps. Lightmap materials, handled in the branch below, receive only the environment
            // settings.
            if (smr != null && smr.material.shader.name.Contains("BPCML")) {
                if (customCubemap != null) {
                    smr.material.SetTexture("_Cube", customCubemap);
                }
                if (customFogMask != null) {
                    smr.material.SetTexture("_FogCloudTex", customFogMask);
                }

                smr.material.SetVector("_CubemapPosition", new Vector4(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z, 0));
                smr.material.SetVector("_CubemapScale", new Vector4(10, 10, 10, 1));

                smr.material.SetColor("_FogColor", new Color32(158, 170, 184, 101));
                smr.material.SetFloat("_FogHeight", transform.localPosition.y * 2);

                if (spectral) {
                    smr.material.shader = Shader.Find("mmaManager/BPCML Spectral");
                    smr.material.color = UIstandardColors.Spectral();
                }
                if (rim) {
                    smr.material.shader = Shader.Find("mmaManager/BPCML RimLight");
                }
            } else if (smr != null && smr.material.shader.name.Contains("Lightmap")) {
                if (customCubemap != null) {
                    smr.material.SetTexture("_Cube", customCubemap);
                }
                if (customFogMask != null) {
                    smr.material.SetTexture("_FogCloudTex", customFogMask);
                }

                smr.material.SetVector("_CubemapPosition", new Vector4(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z, 0));
                smr.material.SetVector("_CubemapScale", new Vector4(10, 10, 10, 1));

                smr.material.SetColor("_FogColor", new Color32(158, 170, 184, 101));
                smr.material.SetFloat("_FogHeight", transform.localPosition.y * 2);
            }
        }
    }

    void SetGymScene(GameObject cameraScreenshotObject) {
        DontDestroyOnLoad(cameraScreenshotObject); //We only need this root object to work on the scene
        cameraScreenshotObject.transform.SetParent(gameObject.transform);

        //We try to find bounds via the floors we have at the gym build.
        Vector3 bounds = Vector3.zero;
        // Only direct children are searched, and the first whose name contains Floor is used; that
        // child must have a MeshFilter.
        foreach (Transform trans in cameraScreenshotObject.transform)
		{
            if (trans.gameObject.name.Contains("Floor"))
            {
				Bounds meshBounds = trans.GetComponent<MeshFilter> ().mesh.bounds;
                bounds = meshBounds.center;
                break;
            }
        }

        // The gym is shifted so that the floor mesh's centre lands on the root origin. A centre of
        // (4, 0, 6) puts the gym at (-4, 0, -6), and a zero centre, like having no floor, leaves
        // it at the origin.
        if (bounds == Vector3.zero) {
            cameraScreenshotObject.transform.localPosition = Vector3.zero;
        } else {
            cameraScreenshotObject.transform.localPosition = -bounds;
        }

        // Gyms always spin, whichever entry point is used.
        cameraRender.transform.parent.gameObject.AddComponent<Rotate>();
        cameraRender.transform.parent.gameObject.GetComponent<Rotate>().Init(new Vector3(0, 0.5f, 0), false);

        PrepareRenderers(cameraScreenshotObject);

        // With a GymType, the camera distance is the larger of width and height plus 10, and the
        // camera goes to (0, d, -0.7d). Width 20 and height 12 give d = 30 and a camera at (0, 30,
        // -21). Without one, the camera stays where it was.
        GymType gt = cameraScreenshotObject.GetComponent<GymType>();
        if (gt != null) {
            gt.HideLightShafts();
            float dist = Mathf.Max(gt.width, gt.height) + 10;
            cameraRender.transform.localPosition = new Vector3(0, dist, -dist*.7f);
        }
        

        // Unlike item and portrait setups, no layer or culling mask is set here, so the camera
        // keeps its previous mask.
        cameraRender.transform.LookAt(cameraFocus);
    }

    void Update() {
        // Runs every frame while a bone is being followed, so the camera tracks a moving
        // character.
        if (head != null) {
            cameraFocus.position = head.position; //update camera focus, we want to look players when they move
            cameraRender.transform.LookAt(cameraFocus);
        }
    }

    //Recursively sets layers for the scene's children objects
    void SetLayerRecursively(GameObject obj, int newLayer) {
        // Sets the layer on the object first, then descends depth-first into each child.
        if (null == obj) {
            return;
        }

        obj.layer = newLayer;
        foreach (Transform child in obj.transform) {
            if (null == child) {
                return;
            }
            SetLayerRecursively(child.gameObject, newLayer);
        }
    }
}

/*
 * Helper class for quick rendering of prefab based faiths. 
 * For now the render scene is hardcoded onto a prefab placed in the resources folder and is called by a lazy instantiate.
 * We could also directly pref this to the RenderScene object.
 * 
 * We also could specify camera values, but I think it's actually better to do so in the render scene prefab.
 */
public class ItemsRenderSceneHelper {
    
    /// <summary>
    /// The name of a Resources prefab whose root must carry an ImageRendererScene.
    /// </summary>
    static string RenderSceneResourcePath = "ItemRenderFabric";
    /// <summary>
    /// Cached rig. Unity's == null is also true after the object is destroyed, so the getter then
    /// builds a new one.
    /// </summary>
    static ImageRendererScene renderScene;

    /// <summary>
    /// Instantiates the prefab on first use; every method here goes through this getter except
    /// StopRenderingItem.
    /// </summary>
    static ImageRendererScene RenderScene {
        get {
            if (renderScene == null) {
                renderScene = GameObject.Instantiate(Resources.Load<GameObject>(RenderSceneResourcePath)).GetComponent<ImageRendererScene>();
            }

            return renderScene;
        }
    }


    /// <summary>
    /// Renders a square of size by size pixels, after hiding any GymItem arrows so they don't show
    /// up in the image.
    /// </summary>
    public static RenderTexture RealTimeRenderItem(GameObject itemGO, int size, bool _spin=false) {
        HideItemArrows(itemGO);
        return RenderScene.StartRenderObjectRealtime(itemGO, _spin, false, size, size);
    }

    public static string RenderItem(long imageID, GameObject itemGO, string itemSavePath, IconManager.IconReceiver doneCallBack) {
        HideItemArrows(itemGO);

        // Item images are always 150 by 150, never use the portrait path, and pass destroyOnFinish
        // as true.
        return RenderScene.RenderObjectToImage(imageID, itemGO, itemSavePath, doneCallBack, true, false, 150, 150);
    }

    /// <summary>
    /// Destroys the whole rig and clears the cache, so the next call instantiates a fresh one.
    /// </summary>
    public static void StopRenderingItem() {
        if (renderScene!=null) {
            GameObject.Destroy(renderScene.gameObject);
            renderScene = null;
        }
    }

    /// <summary>
    /// Objects without a GymItem are left unchanged.
    /// </summary>
    static void HideItemArrows(GameObject itemGO) {
        GymItem item = itemGO.GetComponent<GymItem>();
        if (item != null) {
            item.HideArrows();
        }
    }
}

/// <summary>
/// Portrait counterpart of ItemsRenderSceneHelper, with its own prefab and its own cached rig.
/// </summary>
public class PortraitRenderSceneHelper {
    static string RenderSceneResourcePath = "PortraitRenderFabric";
    static ImageRendererScene renderScene;

    static ImageRendererScene RenderScene {
        get {
            if (renderScene == null) {
                renderScene = GameObject.Instantiate(Resources.Load<GameObject>(RenderSceneResourcePath)).GetComponent<ImageRendererScene>();
            }

            return renderScene;
        }
    }


    public static RenderTexture RealTimeRenderItem(GameObject itemGO, bool _spin=false) {
        // The live portrait is 650 square and follows no bone.
        return RenderScene.StartRenderObjectRealtime(itemGO, _spin, true, 650, 650, null);
    }

    public static string RenderPortrait(long imageID, GameObject itemGO, string itemSavePath, IconManager.IconReceiver _callback) {
        // Saved portraits are 350 square, taken from a random camera angle, and pass
        // destroyOnFinish as true.
        return RenderScene.RenderObjectToImage(imageID, itemGO, itemSavePath, _callback, true, true,  350, 350, true);
    }

    /// <summary>
    /// Clearing the cache here makes the next portrait instantiate a new rig.
    /// </summary>
    public static void StopRenderingPortrait() {
        if (renderScene!=null) {
            GameObject.Destroy(renderScene.gameObject);
            renderScene = null;
        }
    }
}
