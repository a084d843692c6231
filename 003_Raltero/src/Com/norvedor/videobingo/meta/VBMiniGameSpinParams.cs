/*
 * Mini-game parameters serialized into requests and state: engine and type names, bingo and token
 * counts, the FTUE flag, the save or click option, the completion flag and per-level status maps.
 * The commands copy engine and type from the session's params into a new request's params, then
 * set the option and FTUE flag before posting.
 */
using com.norvedor.videobingo.meta.collection1;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace com.norvedor.videobingo.meta
{
	public class VBMiniGameSpinParams : IMiniGameSpinParams
	{
		[JsonProperty("type")]
		public string type;

		[JsonProperty("engineName")]
		public string engineName;

		[JsonProperty("totalBingoCalled")]
		public int totalBingosCalled;

		[JsonProperty("tokensEarned")]
		public int tokensEarned;

		[JsonProperty("isTlcFTUE")]
		public bool isTlcFTUE;

		[JsonProperty("metaGameOption")]
		public string metaGameOption;

		[JsonProperty("metaGameCompletionTriggered")]
		public bool metaGameCompletionTriggered;

		[JsonProperty("status")]
		public SortedDictionary<int, string> levelStatus;

		[JsonProperty("subLevelStatus")]
		public SortedDictionary<int, string> subLevelstatus;

		/// <summary>
		/// Virtual and returns 0 unless overridden, so the level reported by a spin result depends
		/// on the concrete params type.
		/// </summary>
		public virtual int GetCurrentMetagameLevel()
		{
			return 0;
		}

		public bool IsMetaGameComplete()
		{
			return metaGameCompletionTriggered;
		}

		/// <summary>
		/// Does nothing here; callers still invoke it before posting, so an override can mark the
		/// node done in the request.
		/// </summary>
		public virtual void SetCurrentNodeComplete()
		{

		}
		public void SetMiniGameType(string name)
		{
			type = name;
		}

		public void SetMiniGameEngine(string name)
		{
			engineName = name;
		}

		public string GetMiniGameType()
		{
			return type;
		}

		public string GetMiniGameEngine()
		{
			return engineName;
		}

		/// <summary>
		/// Only Click and Save map to a string; any other value leaves metaGameOption unchanged,
		/// which is null if it was never set.
		/// </summary>
		public void SetOption(E_MetaGameOptions option)
		{
			switch (option)
			{
				case E_MetaGameOptions.Click:
					metaGameOption = "click";
					break;
				case E_MetaGameOptions.Save:
					metaGameOption = "save";
					break;
				default:
					break;
			}
		}

		public bool IsTlcFTUEActive()
		{
			return isTlcFTUE;
		}

		public void SetTlcFTUEActive(bool value)
		{
			isTlcFTUE = value;
		}

		public SortedDictionary<int, string> GetLevelStatus()
		{
			return levelStatus;
		}

		/// <summary>
		/// Leaves out the option, completion flag and status maps.
		/// </summary>
		public override string ToString()
		{
			return $"{{type: {type}, engineName: {engineName}, totalBingoCalled: {totalBingosCalled}, tokensEarned: {tokensEarned}, isTlcFTUE: {isTlcFTUE}}}";
		}
	}
}
