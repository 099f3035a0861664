/*
 * Loads scenes by SceneId through an intermediate Loading scene. The coroutine runs on one
 * persistent SceneLoader object that creates itself on first use and destroys any duplicate.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using Obravel.Logger;

public class SceneLoader : MonoBehaviour
{
    private static SceneLoader _instance;

    private static SceneLoader Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject obj = new GameObject("SceneLoader");
                DontDestroyOnLoad(obj);
                // AddComponent runs Awake at once, which stores the new component in _instance.
                SceneLoader preLoader = obj.AddComponent<SceneLoader>();
                return preLoader;
            }

            return _instance;
        }
    }

    public static void GoTo(SceneId id)
    {
        Log.i("GoTo {0}", id);
        Instance.StartCoroutine(Load(id.ToString()));
    }

    private static IEnumerator Load(string sceneName)
    {
        // The Loading scene comes up first; unused assets are freed and the GC runs there before
        // the target scene loads.
        AsyncOperation sync = SceneManager.LoadSceneAsync("Loading");
        yield return sync;
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        yield return new WaitForEndOfFrame();
        sync = SceneManager.LoadSceneAsync(sceneName);
        yield return sync;
    }

    void Awake()
    {
        if (_instance != null && _instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
        _instance = this;
    }
}
