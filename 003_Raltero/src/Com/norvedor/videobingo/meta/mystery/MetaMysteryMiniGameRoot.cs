/*
 * Request root for the mystery meta game, serialised with its session state, engine config string
 * and token bet. The constructor supplies a fresh session state, and GetMesmoSessionState returns
 * that same state.
 */
using com.norvedor.videobingo.rest;
using Mesmo;
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta.mystery
{
	public class MetaMysteryMiniGameRoot : IMiniGameRoot
	{
		[JsonProperty ("state")]
		public MetaMysterySessionState rootObject;

		[JsonProperty ("engineConfig")]
		public string engineConfig = "useSUMM";

		[JsonProperty ("tokensBet")]
		public int tokensBet = 100;

		public MetaMysteryMiniGameRoot ()
		{
			rootObject = new MetaMysterySessionState ();
		}

		public IMesmoSessionState GetMesmoSessionState ()
		{
			return rootObject;
		}
	}
}
