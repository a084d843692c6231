/*
 * Builds the spin request for a spin, choosing one of two builder setups by provider. Both start
 * from SeamSpinMessageBuilder, add a forced outcome when the remote config asks for forced reels,
 * and finish with the config's game id.
 */
using Raltero.GameIntegration.MessageBus.GameToAppMessages;
using SpinMessage = Raltero.GameIntegration.MessageBus.GameToAppMessages.SpinMessage;

namespace Raltero.Slots.Services.SpinService.Messages
{
    public class SpinMessageFactory
    {
        /// <summary>
        /// Gives null for any provider other than Dravelia or Pelvonia, so callers have to handle a
        /// null message.
        /// </summary>
        public SpinRequestMessage Build(
            SpinMessage.GameProvider gameProvider,
            RemoteConfigVO config,
            int coinValue,
            int basebet,
            int bonusChoice)
        {
            switch (gameProvider)
            {
                case SpinMessage.GameProvider.Dravelia:
                    return BuildDraveliaMessage(config, gameProvider, coinValue, basebet);
                case SpinMessage.GameProvider.Pelvonia:
                    return BuildHigh5Message(config, gameProvider, coinValue, basebet, bonusChoice);
            }

            return null;
        }

        /// <summary>
        /// Sends coinValue as the multiplier and coinValue * basebet as the total bet, so 5 and 20
        /// give 100, using plain int arithmetic; the number of lines comes from
        /// config.NumberOfWays.
        /// </summary>
        private SpinRequestMessage BuildHigh5Message(RemoteConfigVO config, SpinMessage.GameProvider gameProvider, int coinValue, int basebet,
            int bonusChoice)
        {
            var spinRequest = new SpinMessage.SeamSpinMessageBuilder()
                .WithProvider(gameProvider)
                .WithMultiplier(coinValue)
                .WithLines(config.NumberOfWays)
                .WithTotalBet(coinValue * basebet);

            // -1 stands for no bonus choice, so the builder is then left without one.
            if (bonusChoice != -1)
            {
                spinRequest.WithBonusChoice(bonusChoice);
            }

            if (config.IsForcedReels())
            {
                spinRequest.WithForcedOutcome(config.ForcedOutcomeParams(), gameProvider);
            }

            return spinRequest.BuildSpinRequest(config.GameId);
        }

        private SpinRequestMessage BuildDraveliaMessage(RemoteConfigVO config, SpinMessage.GameProvider gameProvider, int coinValue, int basebet)
        {
            // Unlike the Pelvonia request, base bet and coin value go out as separate values, with
            // no total bet, lines or bonus choice.
            var spinRequest = new SpinMessage.SeamSpinMessageBuilder()
                .WithProvider(gameProvider)
                .WithBaseBet(basebet)
                .WithCoinValue(coinValue);

            if (config.IsForcedReels())
            {
                spinRequest.WithForcedOutcome(config.ForcedOutcomeParams(), gameProvider);
            }
            
            return spinRequest.BuildSpinRequest(config.GameId);
        }
    }
}
