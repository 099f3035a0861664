/*
 * Renders a camera into its own RenderTexture, either for one-off captures or for live display.
 * Init allocates the render texture and a matching Texture2D and points the camera at them.
 * MakeSingleShot and StartRealtimeRendering re-run Init only when the requested size differs, then
 * start coroutines that share those textures. A single shot waits for the end of the frame, copies
 * the render texture into the Texture2D, optionally writes a PNG under the persistent data path
 * and reports through the callback.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using Obravel.Logger;

[RequireComponent(typeof(Camera))]
public class CameraRender : MonoBehaviour
{
    private int renderTextureWidth;
    private int renderTextureHeight;
    private Camera theCamera;
    private Texture2D screenShotTexture;
    private int texutureID;

    // for rtr
    private bool realTimeRendering;
    public RenderTexture cameraRT { get; private set; }

    /// <summary>
    /// Called again whenever the size changes, so the old textures are destroyed first. The size
    /// fields start at 0, so the first capture or live start with a nonzero size always runs it.
    /// </summary>
    public void Init(int renderTextureWidth, int renderTextureHeight)
    {
        // destroy previous texture
        if (screenShotTexture != null)
        {
            Destroy(screenShotTexture);
            screenShotTexture = null;
        }
        if (cameraRT != null)
        {
            Destroy(cameraRT);
            cameraRT = null;
        }

        this.renderTextureWidth = renderTextureWidth;
        this.renderTextureHeight = renderTextureHeight;

        theCamera = GetComponent<Camera>();

        // Uses a 16-bit depth buffer. The Texture2D has the same size and format, so ReadPixels
        // can copy the whole target without scaling.
        cameraRT = new RenderTexture(renderTextureWidth, renderTextureHeight, 16, RenderTextureFormat.ARGB32);
        screenShotTexture = new Texture2D(renderTextureWidth, renderTextureHeight, TextureFormat.ARGB32, false);
        theCamera.targetTexture = cameraRT;
    }

    public string MakeSingleShot(long imageID, GameObject cameraScreenshotObject, string screenShotFileName, bool saveToFile, IconManager.IconReceiver doneCallBack, bool destroyObjectOnFinish, int screenWidth, int screenHeight)
    {
        if (renderTextureWidth != screenWidth || renderTextureHeight != screenHeight)
        {
            Init(screenWidth, screenHeight);
        }

        StartCoroutine(StartMakeSingleShot(imageID, cameraScreenshotObject, screenShotFileName, saveToFile, doneCallBack, destroyObjectOnFinish));

        // The path is returned at once, before the coroutine has captured anything. The file
        // appears only later, and only if saveToFile is set.
        return GetScreenShotPath(screenShotFileName);
    }

    public RenderTexture StartRealtimeRendering(int screenWidth, int screenHeight)
    {
        if (renderTextureWidth != screenWidth || renderTextureHeight != screenHeight)
        {
            Init(screenWidth, screenHeight);
        }

        realTimeRendering = true;
        // The caller displays the returned texture. The loop keeps going until
        // StopRealtimeRendering clears the flag, which is checked once per frame.
        StartCoroutine(MakeScreenShotsRealTime());

        return cameraRT;
    }

    public void StopRealtimeRendering()
    {
        realTimeRendering = false;
    }

    IEnumerator MakeScreenShotsRealTime()
    {
        while (realTimeRendering)
        {
            yield return StartCoroutine(MakeScreenShot(false));
        }
    }

    IEnumerator StartMakeSingleShot(long imageID, GameObject cameraScreenshotObject, string screenShotFileName, bool saveToFile, IconManager.IconReceiver doneCallBack, bool destroyObjectOnFinish)
    {
        // Waiting for the end of the frame lets the camera finish rendering into the render
        // texture before it is read.
        yield return new WaitForEndOfFrame();

        yield return StartCoroutine(MakeScreenShot(true));

        if (destroyObjectOnFinish)
        {
            Destroy(cameraScreenshotObject);
        }

        // The callback receives the shared screenShotTexture, which the next capture overwrites. A
        // failed save reports id -1 and no texture.
        if (saveToFile && !SaveToFileTexture(screenShotTexture, screenShotFileName))
        {
            if (doneCallBack != null) doneCallBack(-1, null);
        }
        else
        {
            if (doneCallBack != null) doneCallBack(imageID, screenShotTexture);
        }
    }

    IEnumerator MakeScreenShot(bool readToTexture = false)
    {
        RenderTexture prevActive = RenderTexture.active;
        // ReadPixels reads from the active render texture, so the camera's target is made active
        // for the copy and the previous one is restored afterwards.
        RenderTexture.active = cameraRT;
        if (readToTexture)
        {
            screenShotTexture.ReadPixels(new Rect(0, 0, theCamera.targetTexture.width, theCamera.targetTexture.height), 0, 0);
            screenShotTexture.Apply(false);
        }
        RenderTexture.active = prevActive;

        yield return new WaitForEndOfFrame();
    }

    private string GetScreenShotPath(string fileName)
    {
        // Combines the persistent data path with the file name, which may contain folders, and
        // appends the extension. For example, "icons/42" ends as "icons/42.png" under that path.
        return Path.Combine(Application.persistentDataPath, fileName) + ".png";
    }

    public RenderTexture GetActiveRT()
    {
        return cameraRT;
    }

    private bool SaveToFileTexture(Texture2D screenTexture, string fileName)
    {
        var bytes = ImageConversion.EncodeToPNG(screenTexture);

        var fullPath = GetScreenShotPath(fileName);

        var dir = Path.GetDirectoryName(fullPath);
        if (dir != null && !Directory.Exists(dir))
        {
            if (!Directory.CreateDirectory(dir).Exists)
            {
                Log.e("Can't create directory");
                return false;
            }
        }
        File.WriteAllBytes(fullPath, bytes);

        // Success is judged by whether the file exists after writing.
        if (File.Exists(fullPath))
        {
            return true;
        }
        else
            return false;
    }

    void OnDestroy()
    {
        StopAllCoroutines();
        if (cameraRT != null)
        {
            Destroy(cameraRT);
            Destroy(screenShotTexture);
            Resources.UnloadUnusedAssets();
        }
    }
}
