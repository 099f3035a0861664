// Stand-in for Photon PUN classic: its engine side (Photon.MonoBehaviour, SceneManagerHelper, callbacks sent as messages on later frames).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Photon
{
    /// <summary>
    /// Empty here; PUN's Photon.MonoBehaviour also has a photonView property.
    /// </summary>
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
    }
}

public class SceneManagerHelper
{
    public static string ActiveSceneName
    {
        get { return SceneManager.GetActiveScene().name; }
    }
}

public partial class NetworkingPeer
{
    // Held while PhotonNetwork.isMessageQueueRunning is false, as PUN holds incoming messages.
    partial void Post(Action action)
    {
        Player.Post(() =>
        {
            if (PhotonNetwork.isMessageQueueRunning)
                action();
            else
                Post(action);
        });
    }

    partial void SendMonoMessage(string methodName, params object[] parameters)
    {
        object value = parameters == null || parameters.Length == 0 ? null : parameters.Length == 1 ? parameters[0] : parameters;
        foreach (var go in UnityEngine.Object.FindObjectsOfType<UnityEngine.MonoBehaviour>().Select(b => b.gameObject).Distinct().ToArray())
        {
            if (go != null)
                go.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
        }
    }
}
