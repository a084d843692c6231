/*
 * Request root that pairs a new VB session state with default engineConfig and tokensBet values,
 * and returns that state through GetMesmoSessionState.
 */
using Newtonsoft.Json;

namespace com.norvedor.videobingo.meta
{
	public class MetaBingoMiniGameRoot : IMiniGameRoot
	{
		[JsonProperty("state")]
		public VBMesmoSessionState rootObject;

		[JsonProperty("engineConfig")]
		public string engineConfig = "useSUMM";

		[JsonProperty("tokensBet")]
		public int tokensBet = 100;

		public MetaBingoMiniGameRoot()
		{
			this.rootObject = new VBMesmoSessionState();
		}

		public IMesmoSessionState GetMesmoSessionState()
		{
			return rootObject;
		}
	}
}
