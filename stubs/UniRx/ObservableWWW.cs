// Working replacement for UniRx's ObservableWWW: real HTTP through the engine stand-in's WWW, polled by a coroutine on the main thread.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using UnityEngine;

namespace UniRx
{
    /// <summary>
    /// Only lazily creates one DontDestroyOnLoad object to host coroutines, unlike UniRx's public
    /// dispatcher, which also queues actions for the main thread (Post, Send).
    /// </summary>
    class MainThreadDispatcher : MonoBehaviour
    {
        static MainThreadDispatcher instance;

        internal static MainThreadDispatcher Instance
        {
            get
            {
                if (instance == null)
                {
                    var go = new GameObject("MainThreadDispatcher");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<MainThreadDispatcher>();
                }
                return instance;
            }
        }
    }

    public static class ObservableWWW
    {
        public static IObservable<WWW> GetWWW(string url, Dictionary<string, string> headers = null, IProgress<float> progress = null, Action preserializeAction = null)
        {
            return Fetch(() => new WWW(url, null, headers ?? new Dictionary<string, string>()), progress, preserializeAction);
        }

        public static IObservable<WWW> PostWWW(string url, byte[] postData, Dictionary<string, string> headers, IProgress<float> progress = null)
        {
            return Fetch(() => new WWW(url, postData, headers), progress, null);
        }

        static IObservable<WWW> Fetch(Func<WWW> request, IProgress<float> progress, Action preserializeAction)
        {
            return Observable.Create<WWW>(observer =>
            {
                var cancel = new BooleanDisposable();
                Scheduler.MainThread.Schedule(() =>
                {
                    if (!cancel.IsDisposed) MainThreadDispatcher.Instance.StartCoroutine(Poll(request(), observer, progress, preserializeAction, cancel));
                });
                return cancel;
            });
        }

        static IEnumerator Poll(WWW www, IObserver<WWW> observer, IProgress<float> progress, Action preserializeAction, BooleanDisposable cancel)
        {
            while (!www.isDone && !cancel.IsDisposed)
            {
                if (progress != null) progress.Report(www.progress);
                yield return null;
            }
            if (cancel.IsDisposed) yield break;
            if (progress != null) progress.Report(www.progress);
            if (!string.IsNullOrEmpty(www.error))
            {
                observer.OnError(new WWWErrorException(www));
                yield break;
            }
            if (preserializeAction != null) preserializeAction();
            observer.OnNext(www);
            observer.OnCompleted();
        }
    }

    /// <summary>
    /// Keeps only the error text and the parsed status, while UniRx's exception also carries the
    /// response text, the headers and the WWW itself.
    /// </summary>
    public class WWWErrorException : Exception
    {
        public string RawErrorMessage { get; private set; }
        public bool HasResponse { get; private set; }
        public HttpStatusCode StatusCode { get; private set; }

        // WWW's error starts with the status code when the server answered ("404 Not Found").
        public WWWErrorException(WWW www) : base(www.error)
        {
            RawErrorMessage = www.error;
            int code;
            var parts = RawErrorMessage.Split(' ');
            if (parts.Length > 0 && int.TryParse(parts[0], out code))
            {
                HasResponse = true;
                StatusCode = (HttpStatusCode)code;
            }
        }

        public override string ToString() { return RawErrorMessage; }
    }
}
