// Stand-in for UniRx (reactive extensions for Unity): Subject, Observable.Timer / EveryApplicationFocus / EveryApplicationPause,
// ObserveOnMainThread, Scheduler; built on System.Reactive, with the main thread being the frame loop (MainThreadDispatcher).
using System;
using System.Collections.Generic;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using UnityEngine;

namespace UniRx
{
    /// <summary>Hot subject: every subscriber gets the values pushed after it subscribed.</summary>
    public sealed class Subject<T> : ISubject<T>, IDisposable
    {
        private readonly System.Reactive.Subjects.Subject<T> _inner = new System.Reactive.Subjects.Subject<T>();

        public bool HasObservers => _inner.HasObservers;

        public void OnNext(T value) => _inner.OnNext(value);
        public void OnError(Exception error) => _inner.OnError(error);
        public void OnCompleted() => _inner.OnCompleted();
        public IDisposable Subscribe(IObserver<T> observer) => _inner.Subscribe(observer);
        public void Dispose() => _inner.Dispose();
    }

    public static class Scheduler
    {
        /// <summary>Runs work on pool threads, timed by the wall clock.</summary>
        public static IScheduler ThreadPool => ThreadPoolScheduler.Instance;

        /// <summary>Runs work inside the frame loop (MainThreadDispatcher.Update), timed by frame time.</summary>
        public static IScheduler MainThread { get; } = new MainThreadScheduler();
    }

    public static partial class Observable
    {
        /// <summary>One tick (0) at dueTime, delivered on the main thread.</summary>
        public static IObservable<long> Timer(DateTimeOffset dueTime)
        {
            MainThreadDispatcher.Initialize();
            return System.Reactive.Linq.Observable.Timer(dueTime, Scheduler.MainThread);
        }

        public static IObservable<long> Timer(TimeSpan dueTime, IScheduler scheduler)
        {
            return System.Reactive.Linq.Observable.Timer(dueTime, scheduler);
        }

        public static IObservable<long> Timer(DateTimeOffset dueTime, IScheduler scheduler)
        {
            return System.Reactive.Linq.Observable.Timer(dueTime, scheduler);
        }

        /// <summary>The focus flag each time the application gains or loses focus.</summary>
        public static IObservable<bool> EveryApplicationFocus()
        {
            return MainThreadDispatcher.Initialize().FocusChanged;
        }

        /// <summary>The pause flag each time the application is paused or resumed.</summary>
        public static IObservable<bool> EveryApplicationPause()
        {
            return MainThreadDispatcher.Initialize().PauseChanged;
        }

        /// <summary>Re-delivers the source's notifications inside the frame loop.</summary>
        public static IObservable<T> ObserveOnMainThread<T>(this IObservable<T> source)
        {
            MainThreadDispatcher.Initialize();
            return System.Reactive.Linq.Observable.ObserveOn(source, Scheduler.MainThread);
        }
    }

    /// <summary>
    /// Hidden object whose Update runs the work queued for the main thread. Work may be queued
    /// from any thread; it runs in the next frame (or, when delayed, once that much frame time
    /// has passed). Also turns the OnApplicationFocus / OnApplicationPause messages into streams.
    /// </summary>
    public class MainThreadDispatcher : MonoBehaviour
    {
        private static readonly object Gate = new object();
        private static readonly List<(double remaining, Action action)> Queue = new List<(double, Action)>();
        private static MainThreadDispatcher _instance;

        private readonly System.Reactive.Subjects.Subject<bool> _focusChanged = new System.Reactive.Subjects.Subject<bool>();
        private readonly System.Reactive.Subjects.Subject<bool> _pauseChanged = new System.Reactive.Subjects.Subject<bool>();

        public IObservable<bool> FocusChanged => _focusChanged;
        public IObservable<bool> PauseChanged => _pauseChanged;

        /// <summary>Creates the dispatcher object if there is none; call from the main thread.</summary>
        public static MainThreadDispatcher Initialize()
        {
            if (_instance == null)
            {
                var go = new GameObject("MainThreadDispatcher");
                _instance = go.AddComponent<MainThreadDispatcher>();
                DontDestroyOnLoad(go);
            }

            return _instance;
        }

        internal static void Post(double delaySeconds, Action action)
        {
            lock (Gate)
            {
                Queue.Add((delaySeconds, action));
            }
        }

        internal static void Cancel(Action action)
        {
            lock (Gate)
            {
                Queue.RemoveAll(entry => entry.action == action);
            }
        }

        private void Update()
        {
            var due = new List<Action>();
            lock (Gate)
            {
                for (int i = 0; i < Queue.Count; i++)
                {
                    var entry = Queue[i];
                    if (entry.remaining <= 0)
                    {
                        due.Add(entry.action);
                        Queue.RemoveAt(i--);
                    }
                    else
                    {
                        Queue[i] = (entry.remaining - Time.deltaTime, entry.action);
                    }
                }
            }

            foreach (var action in due)
            {
                action();
            }
        }

        private void OnApplicationFocus(bool focus) => _focusChanged.OnNext(focus);

        private void OnApplicationPause(bool pause) => _pauseChanged.OnNext(pause);

        private void OnDestroy()
        {
            if (_instance == this)
            {
                lock (Gate)
                {
                    Queue.Clear();
                }

                _instance = null;
            }
        }
    }

    internal sealed class MainThreadScheduler : IScheduler
    {
        public DateTimeOffset Now => DateTimeOffset.UtcNow;

        public IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action)
        {
            return Schedule(state, TimeSpan.Zero, action);
        }

        public IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action)
        {
            var inner = new SingleAssignmentDisposable();
            bool cancelled = false;
            Action run = () =>
            {
                if (!cancelled)
                {
                    inner.Disposable = action(this, state);
                }
            };
            MainThreadDispatcher.Post(Math.Max(0, dueTime.TotalSeconds), run);
            return Disposable.Create(() =>
            {
                cancelled = true;
                MainThreadDispatcher.Cancel(run);
                inner.Dispose();
            });
        }

        public IDisposable Schedule<TState>(TState state, DateTimeOffset dueTime, Func<IScheduler, TState, IDisposable> action)
        {
            return Schedule(state, dueTime - Now, action);
        }
    }
}
