/*
 * Carries a game ID, a provider and the property dictionary handed over by SpinMessageBuilder, and
 * exposes the values only through lookups by key.
 */
using Raltero.GameIntegration.MessageBus.GameToAppMessages.SpinMessage;
using System.Collections.Generic;

namespace Raltero.GameIntegration.MessageBus.GameToAppMessages
{
	public class SpinRequestMessage
	{
		public string GameID { get; private set; }	
		protected Dictionary<string, object> properties;	 
		public SpinMessage.GameProvider provider { get; private set; }

		public SpinRequestMessage (string gameID, SpinMessage.GameProvider provider, Dictionary<string, object> properties)
		{
			this.GameID = gameID;
			this.properties = properties;
			this.provider = provider;
		}

		public bool HasProperty(string name)
		{
			return properties.ContainsKey(name);
		}

		public object GetProperty(string name)
		{
			// Throws KeyNotFoundException when the name is absent, so check HasProperty first for
			// optional values.
			return properties[name];
		}
	}
}
