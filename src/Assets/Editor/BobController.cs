/*
 * Queues timed messages for an on-screen "Bob" UI element and shows them one after another. The
 * first call creates the element under the UI root and gives it the first queued message. BobDone
 * then feeds each following message or makes the element vanish once the queue is empty. Closing a
 * screen also makes it vanish.
 */
using Obravel.Logger;
using System.Collections.Generic;
using UnityEngine;

public struct BobData
{
    public string message;
    public float duration;

    public BobData(string message, float duration)
    {
        this.message = message;
        this.duration = duration;
    }
}

public class BobCaller : Singleton<BobCaller>
{
    BobScript activeBob;
    Queue<BobData> bobDatas = new Queue<BobData>();
    /// <summary>
    /// Adds one message to the queue and starts or continues the display.
    /// </summary>
    public void CallBob(string _message, float _duration, string _spriteName = "bobPortrait")
    {
        bobDatas.Enqueue(new BobData(_message, _duration));
        StartBob(_spriteName);
    }

    /// <summary>
    /// Each message is paired with the duration at the same index, so _durations needs at least as
    /// many entries as _messages.
    /// </summary>
    public void CallBobs(List<string> _messages, List<float> _durations, string _spriteName = "bobPortrait")
    {
        for(int i = 0; i < _messages.Count; i++)
        {
            bobDatas.Enqueue(new BobData(_messages[i], _durations[i]));
        }
        StartBob(_spriteName);
    }

    /// <summary>
    /// Only a newly created Bob uses _spriteName. If one already exists, it reappears and takes the
    /// next queued message through BobDone.
    /// </summary>
    private void StartBob(string _spriteName)
    {
        if (activeBob == null)
        {
            GameObject bob = (GameObject)Resources.Load("GUI/Bob");
            activeBob = NGUITools.AddChild(Singleton<ScreensManager>.Instance.UIRoot, bob).GetComponent<BobScript>();
            // This dequeues at once, so the queue must hold at least one entry when no Bob is
            // active.
            activeBob.Init(bobDatas.Dequeue(), BobDone, _spriteName);
            Singleton<ScreensManager>.Instance.OnScreenClosed += OnScreenSwitch;
        }
        else
        {
            activeBob.Appear();
            BobDone();
        }
    }

    /// <summary>
    /// Passed to the Bob as its callback. For three queued messages, Init takes the first, two
    /// BobDone calls feed the second and third, and the next call vanishes the Bob.
    /// </summary>
    private void BobDone()
    {
        if(activeBob == null)
        {
            Log.e("Can't find active Bob");
            return;
        }

        if (bobDatas.Count > 0)
        {
            activeBob.Feed(bobDatas.Dequeue());
        }
        else
        {
            activeBob.Vanish();
        }
    }

    public void OnScreenSwitch(MMAScreen screen)
    {
        if(activeBob != null)
        {
            activeBob.Vanish();
        }
    }

    /// <summary>
    /// Unsubscribes from the screen manager only while it still exists.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        if (Singleton<ScreensManager>.Instance != null)
        {
            Singleton<ScreensManager>.Instance.OnScreenClosed -= OnScreenSwitch;
        }
    }
}
