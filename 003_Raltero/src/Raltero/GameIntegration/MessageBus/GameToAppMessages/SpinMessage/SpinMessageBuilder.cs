/*
 * Builds spin request messages fluently. Each With call stores one value in a properties
 * dictionary under the key listed in SpinMessageProperties and returns the builder, and
 * WithProvider sets the provider. A Build call checks the provider, hands the dictionary to the
 * new message and then starts a fresh one. Because Dictionary.Add is used, setting the same key
 * twice before a build throws ArgumentException.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Raltero.GameIntegration.MessageBus.GameToAppMessages;

namespace Raltero.GameIntegration.MessageBus.GameToAppMessages.SpinMessage
{
	public class SpinMessageBuilder : ISpinMessageBuilder
	{
		/// <summary>
		/// Protected so that subclasses can add their own entries, as SeamSpinMessageBuilder does
		/// for additionalArgs.
		/// </summary>
		protected Dictionary<string, object> properties = new Dictionary<string, object>();
		GameProvider provider = GameProvider.None;

		public ISpinMessageBuilder WithCoinValue(int coinValue)
		{
			properties.Add("coinValue", coinValue);

			return this;
		}

		public ISpinMessageBuilder WithMilarixForcedOutcome(string forcedOutcome)
		{
			properties.Add("quickspinForcedOutcome", forcedOutcome);

			return this;
		}

		public ISpinMessageBuilder WithBaseBet(int baseBet)
		{
			properties.Add("baseBet", baseBet);

			return this;
		}


		public ISpinMessageBuilder WithBetAmount(int betAmount)
		{
			properties.Add("ba", betAmount);

			return this;
		}

        public virtual ISpinMessageBuilder WithForcedOutcome(ForcedOutcomeVO forcedOutcome, GameProvider provider)
		{
			// The provider argument is ignored here, and the filled Format string is stored as it
			// is.
			properties.Add("additionalArgs", forcedOutcome.GetDraveliaSpinServiceFormattedString());

			return this;
		}

		public ISpinMessageBuilder WithProvider(GameProvider provider)
		{
			this.provider = provider;

			return this;
		}

		public ISpinMessageBuilder WithTotalBet(int totalBet)
		{
			properties.Add("totalBet", totalBet);

			return this;
		}

		public ISpinMessageBuilder WithLines(int lines)
		{
			properties.Add("lines", lines);

			return this;
		}

		public ISpinMessageBuilder WithMultiplier(int multiplier)
		{
			properties.Add("multiplier", multiplier);

			return this;
		}

		public ISpinMessageBuilder WithUserId(string userId)
		{
			properties.Add("userId", userId);

			return this;
		}

		public ISpinMessageBuilder WithBonusChoice(int bonusChoice)
		{
			properties.Add("bonusChoice", bonusChoice);

			return this;
		}

		public SpinRequestMessage BuildSpinRequest(string gameId)
		{
			VerifyMessage();

			var spinRequest = new SpinRequestMessage(gameId, provider, properties);

			// Replaces the dictionary instead of clearing it, because the message keeps a
			// reference to it. The provider is reset as well, so WithProvider must be called again
			// before each build.
			ClearProperties();

			return spinRequest;
		}

		public ForceReelsSpinRequestMessage BuildForceReelsRequest(string gameId)
		{
			VerifyMessage();

			var forceReelsSpinRequest = new ForceReelsSpinRequestMessage(gameId, provider, properties);

			ClearProperties();

			return forceReelsSpinRequest;
		}

		void ClearProperties()
		{
			this.provider = GameProvider.None;
			properties = new Dictionary<string, object>();
		}

		public void VerifyMessage() 
		{ 
			if(provider == GameProvider.None)
			{
				throw new SpinMessageBuilderException("Spin Message must have provider");
			}
		} 
	}

	public class SpinMessageBuilderException : System.Exception
	{
		public SpinMessageBuilderException(string spinMessageMustHaveProvider) : base(spinMessageMustHaveProvider)
		{
		}
	}
}
