/*
 * Defines the JSON shapes, mapped to Newtonsoft.Json property names, for the zombie shooter
 * minigame's session and spin results. MetagameZombieMiniGameRoot wraps a
 * MetagameZombieSessionState, which carries one MetagameZombieSpinParams under the "miniGameState"
 * key. MetagameZombieSpinResultVO returns a new session state together with a ZombieWaveData that
 * repeats the spin params' wave fields and adds a completion flag. The constructors create the
 * kill lists and a client save object with an empty zombiesOnStage list, so objects built in code
 * start with empty collections rather than null.
 */
using System.Collections.Generic;
using com.norvedor.framework;
using Newtonsoft.Json;
using com.norvedor.framework.attributes;

namespace com.norvedor.videobingo.meta.shooter
{
	/// <summary>
	/// Wave progress kept in the session; its JSON keys match ZombieWaveData's, so the same payload
	/// fields fill either type.
	/// </summary>
	public class MetagameZombieSpinParams : VBMiniGameSpinParams, IMiniGameSpinParams
	{
		[JsonProperty("isComplete")]
		public bool currentNodeComplete;

		[JsonProperty("killCount")]
		public List<KilledCount> zombiesKilled;

		[JsonProperty("killStreakCount")]
		public List<int> killStreakCount;

		[JsonProperty("streakCount")]
		public int currentStreakCount;

		[JsonProperty("totalProgress")]
		public ProgressData totalProgress;

		[JsonProperty("levelProgress")]
		public ProgressData levelProgress;

		[JsonProperty("remainingEnemies")]
		public LevelStatus  remainingEnemies;

		[JsonProperty("clientData")]
		public ZombieSaveData clientData;

		[JsonProperty("collectibleCount")]
		public int collectibleCount;

		
		/// <summary>
		/// zombiesOnStage is assigned on the newly created save object, after that object is
		/// created.
		/// </summary>
		public MetagameZombieSpinParams() : base()
		{
			zombiesKilled = new List<KilledCount>();
			clientData = new ZombieSaveData();
			clientData.zombiesOnStage = new List<ZombieOnStage>();
			killStreakCount = new List<int>();
		}

		/// <summary>
		/// Only raises the flag; it is serialized under "isComplete".
		/// </summary>
		public override void SetCurrentNodeComplete()
		{
			currentNodeComplete = true;
		}

		/// <summary>
		/// metaGameOption is inherited from the base spin params.
		/// </summary>
		public void SetMetaGameOption(string option)
		{
			metaGameOption = option;
		}
	}

	public class MetagameZombieSessionState : MetagameSessionState, IMesmoSessionState
	{
		[JsonProperty("miniGameState")]
		public MetagameZombieSpinParams miniGameSpinParams;

		/// <summary>
		/// Marked JsonIgnore so the "miniGameState" key binds only to the typed miniGameSpinParams
		/// field.
		/// </summary>
		[JsonIgnore]
		public Newtonsoft.Json.Linq.JRaw miniGameState { get; set; }

		public MetagameZombieSessionState() : base()
		{
			miniGameSpinParams = new MetagameZombieSpinParams();
		}

		public IMiniGameSpinParams GetMiniGameSpinParams()
		{
			return miniGameSpinParams;
		}

		/// <summary>
		/// The type argument is ignored; both overloads return the same spin params instance.
		/// </summary>
		public override IMiniGameSpinParams GetMiniGameSpinParams<T>()
		{
			return miniGameSpinParams;
		}
	}

	public class MetagameZombieMiniGameRoot : IMiniGameRoot
	{
		[JsonProperty("state")]
		public MetagameZombieSessionState rootObject;

		[JsonProperty("engineConfig")]
		public string engineConfig = "useSUMM";

		[JsonProperty("tokensBet")]
		public int tokensBet = 100;

		public MetagameZombieMiniGameRoot() 
		{
			rootObject = new MetagameZombieSessionState();
		}

		public IMesmoSessionState GetMesmoSessionState()
		{
			return rootObject;
		}
	}

	public class MetagameZombieSpinResultVO : IMetaSpinResultVO
	{
		[JsonProperty("totalPayout")]
		public int totalPayout;

		[JsonProperty("metaGameWins")]
		public ZombieWaveData metaGameWins;

		[JsonProperty("newGameState")]
		public MetagameZombieSessionState newSessionState;

		/// <summary>
		/// Requires newSessionState to be set; the level is read from its spin params.
		/// </summary>
		public int GetCurrentLevel()
		{
			return newSessionState.GetMiniGameSpinParams<MetagameZombieSpinParams>().GetCurrentMetagameLevel();
		}

		/// <summary>
		/// Serializes only metaGameWins and logs that JSON as a warning before returning it.
		/// </summary>
		public override string ToString()
		{
			string result = Newtonsoft.Json.JsonConvert.SerializeObject(metaGameWins);
			UnityEngine.Debug.LogWarning("SpineREsultVO  (metaGameWins) :\n" + result);
			return result;
		}

		public long GetTokenBalance()
		{
			return newSessionState.TokenBalance;
		}

		/// <summary>
		/// Explicit interface implementation, so it is reachable only through an IMetaSpinResultVO
		/// reference.
		/// </summary>
		Dictionary<int, int> IMetaSpinResultVO.GetCollectibles()
		{
			return newSessionState.GetCollectibles();
		}

		/// <summary>
		/// Reads the "metaGameCompletionTriggered" value, so metaGameWins must be non-null.
		/// </summary>
		public bool IsTLCCompleted()
		{
			return metaGameWins.isMetaGameCompleted;
		}
		
	}

	public class ZombieWaveData
	{
		[JsonProperty("isComplete")]
		public bool currentNodeComplete;

		[JsonProperty("killCount")]
		public List<KilledCount> zombiesKilled;

		[JsonProperty("killStreakCount")]
		public List<int> killStreakCount;

		[JsonProperty("streakCount")]
		public int currentStreakCount;

		[JsonProperty("totalProgress")]
		public ProgressData totalProgress;

		[JsonProperty("levelProgress")]
		public ProgressData levelProgress;

		[JsonProperty("remainingEnemies")]
		public LevelStatus  remainingEnemies;

		[JsonProperty("clientData")]
		public ZombieSaveData clientData;

		[JsonProperty("collectibleCount")]
		public int collectibleCount;

		[JsonProperty("metaGameCompletionTriggered")]
		public bool isMetaGameCompleted;

		
		public ZombieWaveData()
		{
			zombiesKilled = new List<KilledCount>();
			clientData = new ZombieSaveData();
			clientData.zombiesOnStage = new List<ZombieOnStage>();
			killStreakCount = new List<int>();
		}

	}
}
