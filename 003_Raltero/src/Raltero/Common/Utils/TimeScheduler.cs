/*
 * Runs a callback once at a given time or after a delay, through UniRx timers. It can deliver the
 * callback on Unity's main thread, and it returns the subscription so the caller can cancel it.
 */
using System;
using UniRx;
using Raltero.Common.Utils;

namespace Raltero.Common.Utils
{
	public class TimeScheduler
	{
        /// <summary>
        /// This is overwritten on every StartTimer call, so it only ever refers to the most recent
        /// timer.
        /// </summary>
        private IDisposable disposableObj;
        public IDisposable StartTimer(DateTimeOffset dateTimeOffset, Action callback,bool isOnMainThread = true)
        {
            if (isOnMainThread)
            {
                // The timer waits on the thread pool, and ObserveOnMainThread moves the single
                // callback onto Unity's main thread.
                disposableObj = Observable.Timer(dateTimeOffset, Scheduler.ThreadPool).ObserveOnMainThread().Subscribe(_ => callback());
            }
            else
            {
                // Without ObserveOnMainThread, the callback runs on whatever thread the timer's
                // scheduler uses.
                disposableObj = Observable.Timer(dateTimeOffset).Subscribe(_ => callback());
            }            
            return disposableObj;
        }

        /// <summary>
        /// Unlike the absolute-time overload, isOnMainThread has no default here and must be given.
        /// </summary>
        public IDisposable StartTimer(TimeSpan timeSpan, Action callback,bool isOnMainThread)
        {
           
                if (isOnMainThread)
                {
                    disposableObj = Observable.Timer(timeSpan).ObserveOnMainThread().Subscribe(_ => callback());
                }
                else
                {
                    disposableObj = Observable.Timer(timeSpan).Subscribe(_ => callback());
                }
            
            return disposableObj;
        }

 }
}
