/*
 * Binds one shared FlyingTokensPM, which raises RunFlyingCoins right away and StopFlyingCoins when
 * a TimeScheduler timer for the given number of seconds ends. Views subscribe to these events to
 * show and hide the coin effect.
 */
using Raltero.Common.Utils;
using System;
using UnityEngine;
using Zenject;

namespace JackpotBoogie.FlyingTokens
{

    public class FlyingTokensInstaller : MonoInstaller<FlyingTokensInstaller>
    {
        public override void InstallBindings()
        {
            // One instance serves every interface. Because IDisposable is among them, Zenject
            // calls Dispose when the container is disposed.
            Container.BindInterfacesAndSelfTo<FlyingTokensPM>().AsSingle();
        }
    }

    public class FlyingTokensPM : IFlyingTokensPM, IFlyingTokensExecutor, IDisposable
    {
        public event Action RunFlyingCoins;
        public event Action StopFlyingCoins;

        private TimeScheduler _timeScheduler;

        public FlyingTokensPM(TimeScheduler timeScheduler)
        {
            _timeScheduler = timeScheduler;
        }

        public void SpawnFlyingCoins(float duration)
        {
            RunFlyingCoins?.Invoke();
            // Duration is in seconds. The stop event is raised from the timer callback, not from
            // this call.
            _timeScheduler.StartTimer(TimeSpan.FromSeconds(duration), () => { OnFinishTimer(); }, true);
        }

        private void OnFinishTimer()
        {
            StopFlyingCoins?.Invoke();
        }

        public void Dispose()
        {
            // Clearing both events drops every subscriber, so a timer that finishes after disposal
            // raises nothing, thanks to the null-conditional invoke.
            RunFlyingCoins = null;
            StopFlyingCoins = null;
        }
    }
}
