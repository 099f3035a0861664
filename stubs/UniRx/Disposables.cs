// Working replacement for UniRx: disposables, AddTo (dispose with a GameObject when it is destroyed) and ReactiveProperty.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace UniRx
{
    class BooleanDisposable : IDisposable
    {
        public bool IsDisposed { get; private set; }
        public void Dispose() { IsDisposed = true; }
    }

    class AnonymousDisposable : IDisposable
    {
        Action dispose;
        public AnonymousDisposable(Action dispose) { this.dispose = dispose; }
        public void Dispose() { Interlocked.Exchange(ref dispose, null)?.Invoke(); }
    }

    class SingleAssignmentDisposable : IDisposable
    {
        readonly object gate = new object();
        IDisposable current;
        bool disposed;

        public IDisposable Disposable
        {
            set
            {
                // A second assignment replaces the first without error, unlike UniRx, which throws
                // InvalidOperationException when the disposable is already set.
                lock (gate) { if (!disposed) { current = value; return; } }
                value?.Dispose();
            }
        }

        public void Dispose()
        {
            IDisposable old;
            lock (gate) { if (disposed) return; disposed = true; old = current; current = null; }
            old?.Dispose();
        }
    }

    class ObservableDestroyTrigger : MonoBehaviour
    {
        readonly List<IDisposable> disposables = new List<IDisposable>();

        /// <summary>
        /// A disposable added after OnDestroy has run is kept and never disposed, unlike UniRx,
        /// which disposes it at once.
        /// </summary>
        internal void Add(IDisposable disposable) { disposables.Add(disposable); }

        void OnDestroy() { foreach (var disposable in disposables) disposable.Dispose(); }
    }

    public static class DisposableExtensions
    {
        public static T AddTo<T>(this T disposable, GameObject gameObject) where T : IDisposable
        {
            if (gameObject == null) { disposable.Dispose(); return disposable; }
            var trigger = gameObject.GetComponent<ObservableDestroyTrigger>() ?? gameObject.AddComponent<ObservableDestroyTrigger>();
            trigger.Add(disposable);
            return disposable;
        }

        public static T AddTo<T>(this T disposable, Component component) where T : IDisposable
        {
            return AddTo(disposable, component == null ? null : component.gameObject);
        }
    }

    // Holds a value; subscribers get the current value at once and then each change.
    [Serializable]
    public class ReactiveProperty<T> : IObservable<T>
    {
        /// <summary>
        /// Unlike the UniRx class, this one has no Dispose, so subscribers never receive
        /// OnCompleted.
        /// </summary>
        static readonly IEqualityComparer<T> comparer = EqualityComparer<T>.Default;
        readonly List<IObserver<T>> observers = new List<IObserver<T>>();
        T value;

        public ReactiveProperty(T initialValue) { value = initialValue; }

        public T Value
        {
            get { return value; }
            set
            {
                if (comparer.Equals(this.value, value)) return;
                this.value = value;
                IObserver<T>[] current;
                lock (observers) current = observers.ToArray();
                foreach (var observer in current) observer.OnNext(value);
            }
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            lock (observers) observers.Add(observer);
            observer.OnNext(value);
            return new AnonymousDisposable(() => { lock (observers) observers.Remove(observer); });
        }
    }
}
