/*
 * A lazily created singleton that lives across scene loads runs HTTP POST and GET requests as
 * coroutines and hands each caller only a success flag. The static methods create its hidden
 * GameObject on first use. Clean destroys that object and clears the reference, so the next call
 * builds a fresh one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class WWWManager : MonoBehaviour
{
    private static WWWManager instance;
    private static WWWManager Instance
    {
        get
        {
            if (instance == null)
            {
                var go = new GameObject("WWWManager");
                instance = go.AddComponent<WWWManager>();
                // Keeps the host object, and the coroutines running on it, alive when scenes
                // change.
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    public static void ServerPostData(Uri uri, Dictionary<string, string> postParameters, byte[] fBytes, Action<bool> postResult)
    {
        Instance.PostData(uri, postParameters, fBytes, postResult);
    }

    public static void Clean()
    {
        if (instance != null)
        {
            // Destroying the object stops its coroutines, so callbacks for requests still in
            // flight do not run.
            DestroyImmediate(instance.gameObject);
            instance = null;
        }
    }

    public void PostData(Uri uri, Dictionary<string, string> postParameters, byte[] fBytes, Action<bool> postResult)
    {
        StartCoroutine(ServerPost(uri, postParameters, fBytes, postResult));
    }

    private IEnumerator ServerPost(Uri uri, Dictionary<string, string> postParameters, byte[] fBytes, Action<bool> postResult)
    {
        // Sends fBytes as the POST body, with postParameters passed as request headers.
        WWW www = new WWW(uri.ToString(), fBytes, postParameters);

        yield return www;
        // Reports success when there is no error or the error text contains "200".
        postResult(www.error == null || www.error.Contains("200"));
    }

    public static void ServerGetData(string uri, Action<bool> getResult)
    {
        Instance.GetData(uri, getResult);
    }

    public void GetData(string uri, Action<bool> getResult) {
        StartCoroutine(ServerGet(uri, getResult));
    }

    private IEnumerator ServerGet(string uri, Action<bool> getResult)
    {
        UnityWebRequest www = UnityWebRequest.Get(uri);
        yield return www.Send();

        if (www.isNetworkError || www.isHttpError)
        {
            Debug.LogError("[WWWManager] Error on getting - " + www.error);
        }
        else
        {
            var data = www.downloadHandler.data;
            Debug.LogError("Succeed got data - " + data.Length);
        }
        // Success means neither a network nor an HTTP error; the downloaded bytes are not passed
        // to the callback.
        getResult(!(www.isNetworkError || www.isHttpError));
    }
}
