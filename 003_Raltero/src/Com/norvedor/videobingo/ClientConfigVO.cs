/*
 * Json.NET-mapped client configuration: each JsonProperty ties a JSON key to a field, so renaming
 * a field is safe but changing a key string breaks loading. VBClientConfig gathers collectibles,
 * collections, badges, milestones, purchase products, the game type and the free-round bet, and
 * serves three of these through IVBClientConfig. The remaining types describe pay tables, jackpot
 * maps and symbol matchers read from the same kind of JSON.
 */
using System.Collections.Generic;
using System;
using Newtonsoft.Json;

namespace com.norvedor.videobingo {

public class VBClientConfig: IVBClientConfig
{

[JsonProperty("collectibles")]
public List<ClientConfigDataVO> collectibles;

[JsonProperty("collections")]
public List<ClientConfigDataVO> collectionsData;

[JsonProperty("Badges")]
public List<ClientConfigDataVO> badgesData;
	
[JsonProperty("milestones")]
public List<VBMilestoneDataVO> milestoneData;

[JsonProperty("purchaseProductData")]
public List<PurchaseProduct> purchaseData;

[JsonProperty("gameType")]
public string gameType;

[JsonProperty("freeRoundBetAmount")]
public int freeRoundBetAmount;

public string GetGameType ()
{
 return gameType;
}

/// <summary>
/// Yields the list only when P is VBMilestoneDataVO; generic lists are invariant, so any other P,
/// or an unset milestoneData, gives null.
/// </summary>
public List<P> GetMilestones<P>()
{
 return milestoneData as List<P>;
}

public int GetFreeRoundBetAmount()
{
  return freeRoundBetAmount;
}


}

public class ClientConfigDataVO
{

[JsonProperty("name")]
public string name;
	
[JsonProperty("id")]
public int id;

[JsonProperty("assetName")]
public string assetName;

}

/// <summary>
/// Only this config type carries [Serializable], on top of its Json.NET key mappings.
/// </summary>
[Serializable]
public class VBMilestoneDataVO
{

[JsonProperty("name")]
public string name;
	
[JsonProperty("id")]
public int id;

[JsonProperty("levelCompleteID")]
public int levelCompleteID;

[JsonProperty("completionReward")]
public int completionReward;
}
public class VBCommonPayTable
{
[JsonProperty("type")]
public string Type;

[JsonProperty("matchers")]
public List<VBMatcher> Matchers;
}

public class VBJackpotConfigVO
{ 
/// <summary>
/// Json.NET fills this from the jackpotMap object, one JackpotInfo per key.
/// </summary>
[JsonProperty("jackpotMap")]
public Dictionary<string, JackpotInfo> JackpotMaps;
}

public class JackpotInfo
{
[JsonProperty("id")]
public string Id;

[JsonProperty("betMultipliers")]
public float betMultipliers;
}

public class Matcher
{
[JsonProperty("type")]
public string Type;

[JsonProperty("id")]
public string Id;

[JsonProperty("comment")]
public string Comment;

[JsonProperty("reelCountMultiplier")]
public List<int> ReelCountMultiplier;

[JsonProperty("symbols")]
public List<string> Symbols;

[JsonProperty("symbol")]
public string Symbol;

[JsonProperty("paylineMatcher")]
public bool PaylineMatcher;

/// <summary>
/// Protected and marked for Json.NET, so the deserializer can build matchers while outside code
/// cannot call new; VBMatcher inherits it.
/// </summary>
[JsonConstructor]
protected Matcher() {}
}

public class VBMatcher: Matcher
{
/// <summary>
/// The JSON key bingoCount lands in the property jackpotBingoCount.
/// </summary>
[JsonProperty("bingoCount")]
public int jackpotBingoCount { get; set;}
}

}
