/*
 * Builds analytics payloads for the two chest award outcomes, a multiplier and a set of random
 * award packs, and fires each one as a TokenFairyAnalyticSignal on the Zenject SignalBus. Both
 * methods follow the same steps. They fill an event-parameter dictionary, look up the active
 * game's "group" metadata when a game is running, and fire the signal with the game id, that
 * group, a balance figure and the coins gained.
 */
using System.Collections.Generic;
using Raltero.Modules.Games;
using Raltero.Modules.Games.Features;
using Raltero.Services.NetworkServices;
using Zenject;

namespace Raltero.Slots.Features.TokenFairy.Analytics
{
    public class TokenFairyAnalyticsService : ITokenFairyAnalyticsService
    {
        private readonly SignalBus _signalBus;
        private readonly IGameActivationModel _gameActivationModel;
        private readonly IBalanceModel _balanceModel;

        public TokenFairyAnalyticsService(SignalBus signalBus, IGameActivationModel gameActivationModel, IBalanceModel balanceModel)
        {
            _signalBus = signalBus;
            _gameActivationModel = gameActivationModel;
            _balanceModel = balanceModel;
        }

        public void FireMysticalChestMultiplierShown(long betValue, long winAmount, int multiplier, long coinsGained)
        {
            // metaType 1 marks the multiplier outcome and the random award method uses 2, so
            // consumers can tell the two payload shapes apart.
            var eventParams = new Dictionary<string, object>
            {
                { "betSize", betValue },
                { "winSize", winAmount },
                { "metaType", 1},
                { "meta1_multValue", multiplier}
            };

            // Stays null unless a game is active and its metadata has a "group" entry; the cast
            // below then passes null as the category.
            object categoryExtraData = null;
            if (_gameActivationModel.IsInGame &&
                _gameActivationModel.TryGetGameMetadata(_gameActivationModel.GameId, out var gameData))
            {
                gameData.TryGetValue("group", out categoryExtraData);
            }

            // The balance sent is the model's current balance plus coinsGained, e.g. 10,000 plus
            // 2,500 gives 12,500.
            _signalBus.Fire(new TokenFairyAnalyticSignal(
                _gameActivationModel.GameId,
                (string)categoryExtraData,
                _balanceModel.Balance + coinsGained,
                coinsGained,
                eventParams));
        }

        public void FireMysticalChestRandomAwardShown(long betValue, long winAmount, long[] awardValues, long coinsGained)
        {
            var eventParams = new Dictionary<string, object>
            {
                { "betSize", betValue },
                { "winSize", winAmount },
                { "metaType", 2},
                { "meta2_packCount", awardValues.Length}
            };

            // Adds one key per pack, numbered from 1. An array {100, 250} adds "meta2_pack1Value"
            // = 100 and "meta2_pack2Value" = 250 next to "meta2_packCount" = 2. An empty array
            // leaves only a count of 0.
            for (var i = 0; i < awardValues.Length; i++)
            {
                var key = $"meta2_pack{i + 1}Value";
                eventParams.Add(key, awardValues[i]);
            }

            object categoryExtraData = null;
            if (_gameActivationModel.IsInGame &&
                _gameActivationModel.TryGetGameMetadata(_gameActivationModel.GameId, out var gameData))
            {
                gameData.TryGetValue("group", out categoryExtraData);
            }

            _signalBus.Fire(new TokenFairyAnalyticSignal(
                _gameActivationModel.GameId,
                (string)categoryExtraData,
                _balanceModel.Balance + coinsGained,
                coinsGained,
                eventParams));
        }
    }
}
