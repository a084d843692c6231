// Stand-in for UniRx (reactive extensions for Unity): CompositeDisposable, AddTo, Observable.Interval / Timer(TimeSpan) /
// FromCoroutine / Start / OnceApplicationQuit / ObserveEveryValueChanged, the Where / Select / Buffer / CombineLatest / First
// operators and UniRx.Tuple; built on System.Reactive, timed in the frame loop (MainThreadDispatcher).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reactive.Linq;
using UnityEngine;
using RxObservable = System.Reactive.Linq.Observable;

namespace UniRx
{
    /// <summary>A bag of subscriptions disposed together; anything added after Dispose is disposed at once.</summary>
    public sealed class CompositeDisposable : IDisposable
    {
        private readonly System.Reactive.Disposables.CompositeDisposable _inner = new System.Reactive.Disposables.CompositeDisposable();

        public int Count => _inner.Count;
        public bool IsDisposed => _inner.IsDisposed;

        public void Add(IDisposable item) => _inner.Add(item);
        public bool Remove(IDisposable item) => _inner.Remove(item);
        public void Clear() => _inner.Clear();
        public void Dispose() => _inner.Dispose();
    }

    public static class DisposableExtensions
    {
        public static T AddTo<T>(this T disposable, CompositeDisposable container) where T : IDisposable
        {
            container.Add(disposable);
            return disposable;
        }
    }

    /// <summary>Pair returned by CombineLatest selectors.</summary>
    public class Tuple<T1, T2>
    {
        public Tuple(T1 item1, T2 item2)
        {
            Item1 = item1;
            Item2 = item2;
        }

        public T1 Item1 { get; }
        public T2 Item2 { get; }
    }

    public static partial class ObservableExtensions
    {
        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate) => RxObservable.Where(source, predicate);

        public static IObservable<TR> Select<T, TR>(this IObservable<T> source, Func<T, TR> selector) => RxObservable.Select(source, selector);

        public static IObservable<IList<T>> Buffer<T>(this IObservable<T> source, int count) => RxObservable.Buffer(source, count);

        public static IObservable<TR> CombineLatest<TL, TRight, TR>(this IObservable<TL> left, IObservable<TRight> right, Func<TL, TRight, TR> selector)
            => RxObservable.CombineLatest(left, right, selector);

        public static IObservable<T> First<T>(this IObservable<T> source) => RxObservable.Take(source, 1);

        public static IObservable<T> First<T>(this IObservable<T> source, Func<T, bool> predicate) => RxObservable.Take(RxObservable.Where(source, predicate), 1);

        /// <summary>Checks the value once per frame and pushes it when it differs from the last one (the first value is pushed too).</summary>
        public static ValueChangedObservable<TProperty> ObserveEveryValueChanged<TSource, TProperty>(this TSource source, Func<TSource, TProperty> propertySelector)
            where TSource : class
        {
            return new ValueChangedObservable<TProperty>(RxObservable.Create<TProperty>(observer =>
            {
                var dispatcher = MainThreadDispatcher.Initialize();
                var comparer = EqualityComparer<TProperty>.Default;
                bool first = true;
                TProperty last = default(TProperty);
                IEnumerator Watch()
                {
                    while (true)
                    {
                        var unityObject = source as UnityEngine.Object;
                        if (source == null || (!ReferenceEquals(unityObject, null) && unityObject == null))
                        {
                            observer.OnCompleted();
                            yield break;
                        }

                        var value = propertySelector(source);
                        if (first || !comparer.Equals(value, last))
                        {
                            first = false;
                            last = value;
                            observer.OnNext(value);
                        }

                        yield return null;
                    }
                }

                var coroutine = dispatcher.StartCoroutine(Watch());
                return System.Reactive.Disposables.Disposable.Create(() =>
                {
                    if (dispatcher != null)
                    {
                        dispatcher.StopCoroutine(coroutine);
                    }
                });
            }));
        }
    }

    /// <summary>
    /// What ObserveEveryValueChanged gives. Its own Subscribe(Action) lets files that name only UniRx
    /// subscribe a handler, as UniRx's Subscribe extension does.
    /// </summary>
    public sealed class ValueChangedObservable<T> : IObservable<T>
    {
        private readonly IObservable<T> _inner;

        public ValueChangedObservable(IObservable<T> inner)
        {
            _inner = inner;
        }

        public IDisposable Subscribe(IObserver<T> observer) => _inner.Subscribe(observer);

        public IDisposable Subscribe(Action<T> onNext) => System.ObservableExtensions.Subscribe(_inner, onNext);
    }

    public static partial class Observable
    {
        /// <summary>One tick (0) after dueTime of frame time, delivered on the main thread.</summary>
        public static IObservable<long> Timer(TimeSpan dueTime)
        {
            MainThreadDispatcher.Initialize();
            return RxObservable.Timer(dueTime, Scheduler.MainThread);
        }

        /// <summary>Ticks 0, 1, 2... every period of frame time, delivered on the main thread.</summary>
        public static IObservable<long> Interval(TimeSpan period)
        {
            MainThreadDispatcher.Initialize();
            return RxObservable.Interval(period, Scheduler.MainThread);
        }

        /// <summary>Runs the coroutine on the dispatcher for each subscription; one Unit and completion when it ends.</summary>
        public static IObservable<System.Reactive.Unit> FromCoroutine(Func<IEnumerator> coroutine)
        {
            return RxObservable.Create<System.Reactive.Unit>(observer =>
            {
                var dispatcher = MainThreadDispatcher.Initialize();
                bool cancelled = false;
                IEnumerator Run()
                {
                    var inner = coroutine();
                    while (!cancelled && inner.MoveNext())
                    {
                        yield return inner.Current;
                    }

                    if (!cancelled)
                    {
                        observer.OnNext(System.Reactive.Unit.Default);
                        observer.OnCompleted();
                    }
                }

                var running = dispatcher.StartCoroutine(Run());
                return System.Reactive.Disposables.Disposable.Create(() =>
                {
                    cancelled = true;
                    if (dispatcher != null)
                    {
                        dispatcher.StopCoroutine(running);
                    }
                });
            });
        }

        /// <summary>Runs the function on a pool thread and pushes its result.</summary>
        public static IObservable<T> Start<T>(Func<T> function)
        {
            return RxObservable.Start(function, Scheduler.ThreadPool);
        }

        /// <summary>One Unit when the application quits.</summary>
        public static IObservable<System.Reactive.Unit> OnceApplicationQuit()
        {
            return RxObservable.Take(
                RxObservable.FromEvent(handler => Application.quitting += handler, handler => Application.quitting -= handler),
                1);
        }
    }
}
