/*
 * Fluent builder for spin messages. Each With method returns the builder so calls can chain, and
 * passing a game ID to one of the two Build methods yields either a spin request or a forced-reels
 * request.
 */
namespace Raltero.GameIntegration.MessageBus.GameToAppMessages.SpinMessage
{
    public interface ISpinMessageBuilder
    {
        ISpinMessageBuilder WithMilarixForcedOutcome(string forcedOutcome);

        ISpinMessageBuilder WithBaseBet(int baseBet);

        ISpinMessageBuilder WithCoinValue(int coinValue);
        
        ISpinMessageBuilder WithBetAmount(int betAmount);

        /// <summary>
        /// Takes the provider alongside the outcome, apart from WithProvider.
        /// WithMilarixForcedOutcome takes a plain string instead.
        /// </summary>
        ISpinMessageBuilder WithForcedOutcome(ForcedOutcomeVO forcedOutcome, GameProvider provider);

        ISpinMessageBuilder WithProvider(GameProvider provider);

        ISpinMessageBuilder WithTotalBet(int totalBet);

        ISpinMessageBuilder WithLines(int lines);

        ISpinMessageBuilder WithMultiplier(int multiplier);

        ISpinMessageBuilder WithUserId(string userId);

        ISpinMessageBuilder WithBonusChoice(int bonusChoice);

        /// <summary>
        /// The Build methods end the chain, and the one called decides which message type comes
        /// out.
        /// </summary>
        SpinRequestMessage BuildSpinRequest(string gameId);
        ForceReelsSpinRequestMessage BuildForceReelsRequest(string gameId);
    }
}
