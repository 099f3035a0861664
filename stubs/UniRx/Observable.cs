// Working replacement for UniRx (Reactive Extensions for Unity): the observables and operators the game uses; main-thread work goes through UnityEngine.Player.Post.
using System;
using System.Threading;

namespace UniRx
{
    [Serializable]
    public struct Unit
    {
        public static Unit Default { get { return default(Unit); } }
    }

    public interface IProgress<T>
    {
        void Report(T value);
    }

    public class Progress<T> : IProgress<T>
    {
        readonly Action<T> report;
        public Progress(Action<T> report) { this.report = report; }
        public void Report(T value) { report(value); }
    }

    public interface IScheduler
    {
        IDisposable Schedule(Action action);
    }

    public static class Scheduler
    {
        public static readonly IScheduler ThreadPool = new ThreadPoolScheduler();
        public static readonly IScheduler MainThread = new MainThreadScheduler();

        class ThreadPoolScheduler : IScheduler
        {
            public IDisposable Schedule(Action action)
            {
                var cancel = new BooleanDisposable();
                System.Threading.ThreadPool.QueueUserWorkItem(_ => { if (!cancel.IsDisposed) action(); });
                return cancel;
            }
        }

        class MainThreadScheduler : IScheduler
        {
            public IDisposable Schedule(Action action)
            {
                var cancel = new BooleanDisposable();
                UnityEngine.Player.Post(() => { if (!cancel.IsDisposed) action(); });
                return cancel;
            }
        }

        // Runs the action on the main thread once dueTime has passed.
        internal static IDisposable ScheduleOnMainThread(TimeSpan dueTime, Action action)
        {
            var cancel = new BooleanDisposable();
            Timer timer = null;
            timer = new Timer(_ =>
            {
                timer.Dispose();
                if (!cancel.IsDisposed) UnityEngine.Player.Post(() => { if (!cancel.IsDisposed) action(); });
            });
            timer.Change(dueTime < TimeSpan.Zero ? TimeSpan.Zero : dueTime, Timeout.InfiniteTimeSpan);
            return new AnonymousDisposable(() => { cancel.Dispose(); timer.Dispose(); });
        }
    }

    public static class Observable
    {
        internal static IObservable<T> Create<T>(Func<IObserver<T>, IDisposable> subscribe)
        {
            return new AnonymousObservable<T>(subscribe);
        }

        public static IObservable<T> Start<T>(Func<T> function, IScheduler scheduler)
        {
            return Create<T>(observer => scheduler.Schedule(() =>
            {
                T result;
                try { result = function(); }
                catch (Exception e) { observer.OnError(e); return; }
                observer.OnNext(result);
                observer.OnCompleted();
            }));
        }

        /// <summary>
        /// The delay is counted in real time on a thread-pool timer, and the result is then posted
        /// to the main thread, so it ignores Time.timeScale. In UniRx, the default time-based
        /// scheduler in Unity is Scheduler.MainThread, which runs on frames and follows the time
        /// scale.
        /// </summary>
        public static IObservable<long> Timer(TimeSpan dueTime)
        {
            return Create<long>(observer => Scheduler.ScheduleOnMainThread(dueTime, () =>
            {
                observer.OnNext(0);
                observer.OnCompleted();
            }));
        }

        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return Create<T>(observer => source.Subscribe(new AnonymousObserver<T>(
                x => { if (predicate(x)) observer.OnNext(x); }, observer.OnError, observer.OnCompleted)));
        }

        public static IObservable<T> ObserveOnMainThread<T>(this IObservable<T> source)
        {
            return Create<T>(observer => source.Subscribe(new AnonymousObserver<T>(
                x => UnityEngine.Player.Post(() => observer.OnNext(x)),
                e => UnityEngine.Player.Post(() => observer.OnError(e)),
                () => UnityEngine.Player.Post(observer.OnCompleted))));
        }

        // Errors with TimeoutException when no notification comes within dueTime of the subscription or of the previous one.
        public static IObservable<T> Timeout<T>(this IObservable<T> source, TimeSpan dueTime)
        {
            // The timeout is measured in real time through ScheduleOnMainThread, so, as with
            // Timer, Time.timeScale does not affect it, unlike the default scheduler in UniRx.
            return Create<T>(observer =>
            {
                var gate = new object();
                bool finished = false;
                long id = 0;
                IDisposable timer = null;
                var subscription = new SingleAssignmentDisposable();
                Action<long> arm = n =>
                {
                    timer?.Dispose();
                    timer = Scheduler.ScheduleOnMainThread(dueTime, () =>
                    {
                        lock (gate) { if (finished || id != n) return; finished = true; }
                        subscription.Dispose();
                        observer.OnError(new TimeoutException());
                    });
                };
                arm(0);
                subscription.Disposable = source.Subscribe(new AnonymousObserver<T>(
                    x => { lock (gate) { if (finished) return; arm(++id); } observer.OnNext(x); },
                    e => { lock (gate) { if (finished) return; finished = true; timer.Dispose(); } observer.OnError(e); },
                    () => { lock (gate) { if (finished) return; finished = true; timer.Dispose(); } observer.OnCompleted(); }));
                return new AnonymousDisposable(() => { lock (gate) { finished = true; timer.Dispose(); } subscription.Dispose(); });
            });
        }

        // An error of type TException goes to errorAction and the sequence then ends quietly; other errors pass on.
        public static IObservable<T> CatchIgnore<T, TException>(this IObservable<T> source, Action<TException> errorAction)
            where TException : Exception
        {
            return Create<T>(observer => source.Subscribe(new AnonymousObserver<T>(observer.OnNext, e =>
            {
                var ex = e as TException;
                if (ex == null) { observer.OnError(e); return; }
                errorAction(ex);
                observer.OnCompleted();
            }, observer.OnCompleted)));
        }
    }

    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return source.Subscribe(new AnonymousObserver<T>(onNext, e => { throw e; }, () => { }));
        }
    }

    class AnonymousObservable<T> : IObservable<T>
    {
        readonly Func<IObserver<T>, IDisposable> subscribe;
        public AnonymousObservable(Func<IObserver<T>, IDisposable> subscribe) { this.subscribe = subscribe; }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            return subscribe(new AnonymousObserver<T>(observer.OnNext, observer.OnError, observer.OnCompleted)) ?? new BooleanDisposable();
        }
    }

    // Passes on notifications until the first OnError/OnCompleted.
    class AnonymousObserver<T> : IObserver<T>
    {
        readonly Action<T> onNext;
        readonly Action<Exception> onError;
        readonly Action onCompleted;
        int stopped;

        public AnonymousObserver(Action<T> onNext, Action<Exception> onError, Action onCompleted)
        {
            this.onNext = onNext; this.onError = onError; this.onCompleted = onCompleted;
        }

        public void OnNext(T value) { if (Volatile.Read(ref stopped) == 0) onNext(value); }
        public void OnError(Exception error) { if (Interlocked.Exchange(ref stopped, 1) == 0) onError(error); }
        public void OnCompleted() { if (Interlocked.Exchange(ref stopped, 1) == 0) onCompleted(); }
    }
}
