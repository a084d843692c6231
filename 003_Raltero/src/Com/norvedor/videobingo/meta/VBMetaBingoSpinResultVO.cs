/*
 * JSON model of a meta bingo spin response: payout, badges, per-win daub data, the completion flag
 * and the new session state. The IMetaSpinResultVO getters read collectibles, level and token
 * balance from that state.
 */
using com.norvedor.videobingo.meta.collection1;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace com.norvedor.videobingo.meta
{
	public class VBMetaBingoSpinResultVO : IMetaSpinResultVO
	{
		[JsonProperty("totalPayout")]
		public int totalPayout;

		[JsonProperty("badgesWon")]
		public List<int> badgesWon;

		[JsonProperty("collectibleCount")]
		public int collectibleCount;

		[JsonProperty("metaGameWins")]
		public List<VBMetaBingoDaubData> metaDaubData;

		[JsonProperty("preProcessBingoCount")]
		public int preProcessBingoCount;

		[JsonProperty("metaGameCompletionTriggered")]
		public bool isMetaGameCompleted;

		[JsonProperty("newGameState")]
		public VBMesmoSessionState newSessionState;

		/// <summary>
		/// Each getter here reads newSessionState, so it must be present in the response.
		/// </summary>
		public Dictionary<int, int> GetCollectibles()
		{
			return newSessionState.GetCollectibles();
		}

		public int GetCurrentLevel()
		{
			// The type argument has no effect on VBMesmoSessionState, so the level comes from
			// whatever params object was deserialized; a plain VBMiniGameSpinParams gives 0.
			return newSessionState.GetMiniGameSpinParams<VBCollectionMiniGameSpinParams>().GetCurrentMetagameLevel();
		}

		public long GetTokenBalance()
		{
			return newSessionState.TokenBalance;
		}

		public bool IsTLCCompleted()
		{
			return isMetaGameCompleted;
		}
	}

	public class VBMetaBingoDaubData
	{
		[JsonProperty("daubConfig")]
		public List<List<int>> daubConfig;

		[JsonProperty("daubList")]
		public List<VBMetaBingoDaub> daubList;

		[JsonProperty("anticipationCell")]
		public List<VBMetaBingoDaub> anticipationCells;

		[JsonProperty("isPatternMatch")]
		public bool isPatternMatch;

		[JsonProperty("matchedPatternIds")]
		public List<int> matchedPatternIds;

		[JsonProperty("cardConfig")]
		public List<List<string>> cardConfig;

		[JsonProperty("tokensEarned")]
		public int tokensEarned;

		[JsonProperty("currentBingoCount")]
		public int currentBingoCount;
	}


	public class VBMetaBingoDaub
	{
		[JsonProperty("rowIndex")]
		public int rowIndex;

		[JsonProperty("columnIndex")]
		public int columnIndex;

		/// <summary>
		/// Cells are numbered column by column with 5 per column: row 2, column 3 gives 3*5+2 = 17.
		/// </summary>
		public int GetCellId()
		{
			return columnIndex * 5 + rowIndex;
		}
	}
}
