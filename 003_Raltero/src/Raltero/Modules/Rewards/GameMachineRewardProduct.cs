/*
 * Describes a game machine offered as a reward. Its properties read string, float and bool
 * attributes by key on each access. The two contribution maps are parsed once in the constructor
 * from JSON string attributes. CompareTo orders products by Sublobby, then SortOrder, then
 * GameName, using ordinal string comparison.
 */
using System.Collections.Generic;
using Frame.Purchases;
using Frame.Rewards;
using Seam.SDK.Utils.Json;
using System;

namespace Raltero.Modules.Rewards
{
    public class GameMachineRewardProduct : RewardProduct, IComparable
    {
        public string GameId { get { return GetStringAttribute (Attributes.GameId); } }
        public float SortOrder { get { return GetFloatAttribute(Attributes.SortOrder); } }
        public string GameName { get { return GetStringAttribute (Attributes.Name); } }
        public string Sublobby { get { return GetStringAttribute (Attributes.Type); } }
        public bool IsNew { get { return GetBoolAttribute(Attributes.IsNew); } }
        public string ProgressionID { get { return GetStringAttribute(Attributes.ProgressionId); } }
        public string MathModel { get { return GetStringAttribute(Attributes.MathModel); } }
        
        public Dictionary<string, int> ExpContribution { get; private set; }
        public Dictionary<string, decimal> LeaderboardContribution { get; private set; }  // Use decimal since deserializer converts the values from string to float

        public static class Attributes
        {
            public static readonly string GameId = "gameId";
            public static readonly string SortOrder = "sortOrder";
            public static readonly string IsNew = "isNew";
            public static readonly string Name = "name";
            public static readonly string Type = "type";
            public static readonly string ExpContribution = "expContribution";
            public static readonly string LeaderboardContribution = "leaderboardContribution";
            public static readonly string ProgressionId = "progressionId";
            public static readonly string MathModel = "mathModel";
        }
        
        public GameMachineRewardProduct(string sku,
            string name,
            List<ProductPrice> prices,
            List<NativeStoreProductId> storeIds,
            Dictionary<string, object> attributes = null,
            PromoData promoData = null,
            BaseOriginalData originalData = null) : base(sku, name, prices, storeIds, attributes, promoData, originalData)
        {
            string expString = GetStringAttribute(Attributes.ExpContribution);
            ExpContribution = new Dictionary<string, int>();
            // A missing or blank attribute leaves the map empty rather than null, so callers can
            // enumerate it without a null check.
            if (!String.IsNullOrWhiteSpace(expString))
            {
                IDictionary<string, Object> jsonDict = JsonHelpers.Deserialize(expString);
                foreach (var key in jsonDict.Keys)
                {
                    // For a floating-point value, Convert.ToInt32 rounds to the nearest even
                    // integer, e.g. 2.5 becomes 2 and 3.5 becomes 4.
                    ExpContribution.Add(key, Convert.ToInt32(jsonDict[key]));
                }
            }

            string leaderboardString = GetStringAttribute(Attributes.LeaderboardContribution);
            LeaderboardContribution = new Dictionary<string, decimal>();
            if (!String.IsNullOrWhiteSpace(leaderboardString))
            {
                IDictionary<string, Object> jsonDict = JsonHelpers.Deserialize(leaderboardString);
                
                foreach (var key in jsonDict.Keys)
                {
                    jsonDict.TryGetValue(key, out var value);
                    // The value goes through its text form into a decimal. Both ToString and
                    // decimal.Parse use the current culture.
                    LeaderboardContribution.Add(key, decimal.Parse(value.ToString()));
                }
            }
        }
        
        public int CompareTo(object obj)
        {
            // The cast throws InvalidCastException for an object of another type. A null argument
            // casts to null, and this instance then sorts after it.
            GameMachineRewardProduct other = (GameMachineRewardProduct) obj;
            if (other == null)
                return 1;
            if (Sublobby != other.Sublobby)
                return string.Compare(Sublobby, other.Sublobby, StringComparison.Ordinal);
            if (SortOrder != other.SortOrder)
                return SortOrder.CompareTo(other.SortOrder);
            return string.Compare(GameName, other.GameName, StringComparison.Ordinal);
        }
    }
}
