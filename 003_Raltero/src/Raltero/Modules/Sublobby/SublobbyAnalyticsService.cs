/*
 * Turns sublobby analytics calls into Zenject signals fired on the injected SignalBus: one signal
 * type per method, carrying the given arguments unchanged.
 */
using Frame.Analytics;
using Frame.Logger;
using Raltero.Modules.Games;
using Raltero.Modules.Progressions;
using Zenject;

namespace Raltero.Modules.Sublobby
{
    public class SublobbyAnalyticsService : ISublobbyAnalyticsService
    {
        private readonly SignalBus _signalBus;

        public SublobbyAnalyticsService(SignalBus signalBus)
        {
            _signalBus = signalBus;
        }
        
        public void FireSublobbyTriggered(string sublobbyId, string from)
        {
            // from carries the location string that LoadSublobby passes in.
            _signalBus.Fire(new SublobbyTriggeredSignal(sublobbyId, from));
        }

        public void FireSublobbyEntered()
        {
            _signalBus.Fire(new SublobbyEnteredSignal());
        }

        public void FireSublobbyReward(string gameId, long coinsGained, int medallionsGained)
        {
            _signalBus.Fire(new SublobbyRewardSignal(gameId, coinsGained, medallionsGained));
        }
    }
}
