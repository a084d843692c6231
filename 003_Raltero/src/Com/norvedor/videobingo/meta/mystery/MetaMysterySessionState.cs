/*
 * Session state for the mystery meta game. Its spin params are serialised under miniGameState,
 * while the raw JRaw property is ignored by the serializer. GetMiniGameSpinParams returns the
 * stored params whatever T is.
 */
using UnityEngine;
using Mesmo;
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.mystery
{
	public class MetaMysterySessionState : MetagameSessionState, IMesmoSessionState
	{
		[JsonIgnore]
		public Newtonsoft.Json.Linq.JRaw miniGameState { get; set; }

		[JsonProperty ("miniGameState")]
		public MetaMysteryMiniGameSpinParams minigameSpinParams { get; set; }

		public MetaMysterySessionState ()
		{
			minigameSpinParams = new MetaMysteryMiniGameSpinParams ();
		}

		public override IMiniGameSpinParams GetMiniGameSpinParams<T> ()
		{
			return minigameSpinParams;
		}
	}
}
