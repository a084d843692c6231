/*
 * Session state whose spin params serialize under "miniGameState"; the raw miniGameState property
 * is ignored by JSON.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.norvedor.videobingo.meta
{
	public class VBMesmoSessionState : MetagameSessionState, IMesmoSessionState
	{
		[JsonIgnore]
		public JRaw miniGameState { get; set; }

		[JsonProperty("miniGameState")]
		public VBMiniGameSpinParams miniGameSpinParams;

		/// <summary>
		/// The type argument is ignored: every call returns the same miniGameSpinParams field.
		/// </summary>
		public override IMiniGameSpinParams GetMiniGameSpinParams<T>()
		{
			return miniGameSpinParams;
		}
	}
}
