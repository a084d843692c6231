/*
 * A spin request with no members of its own, returned as a separate type by
 * BuildForceReelsRequest.
 */
using Raltero.GameIntegration.MessageBus.GameToAppMessages.SpinMessage;
using System.Collections.Generic;

namespace Raltero.GameIntegration.MessageBus.GameToAppMessages
{
	public class ForceReelsSpinRequestMessage : SpinRequestMessage
	{
		public ForceReelsSpinRequestMessage (string gameID, SpinMessage.GameProvider provider, System.Collections.Generic.Dictionary<string, object> properties) : base(gameID, provider, properties) { }
	}
}
