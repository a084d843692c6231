/*
 * Decides once, at construction, whether the chest feature is allowed for the active game, using
 * two network feature-config values. One is an enable flag. The other is a JSON list whose first
 * entry names the chest type and the games it applies to. TokenFairyEnabled can later switch the
 * feature off or back on, but never beyond what the config allowed. The class also holds fake-out
 * weights and win-category ranges that callers pass in later, and Dispose clears both.
 */
using Raltero.Common.Logger;
using Raltero.Modules.Games;
using Raltero.Services.NetworkServices;
using Raltero.Slots.Services.Json;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Zenject;

namespace Raltero.Slots.Features.TokenFairy.Models
{
    public class TokenFairyConfigModel : ITokenFairyConfigModel, IDisposable
    {
        public static string MTF_ENABLED_KEY = "mobile.casino.features.mysticalchest.enabled";

        private Dictionary<WinType, WinRangeHolder> _winCategory;
        public static string MTF_CONFIG_KEY = "mobile.casino.features.mysticalchest.configuration";

        private Dictionary<string, List<int>> _fakeOutWeights; 

        private bool _isTokenFairyEnabled;
        /// <summary>
        /// Set only by the constructor and records whether the server config permits the feature;
        /// _isTokenFairyEnabled is always derived from it.
        /// </summary>
        private bool _mtfFeatureConfigEnabled;


        [Inject]
        public TokenFairyConfigModel(INetworkFeatureConfig networkFeatureConfig, IGameActivationModel gameActivationModel, IJsonParser jsonParser)
        {
            bool isMTFEnabled = false;
            networkFeatureConfig.TryGetConfigValueAsBool(MTF_ENABLED_KEY, out isMTFEnabled);

            if (isMTFEnabled)
            {
                string config = networkFeatureConfig.GetConfigValueString(MTF_CONFIG_KEY);

                try
                {
                    // Any exception raised while parsing is logged below and leaves both flags
                    // false.
                    List<MTFFeatureConfig> mtfconfigs = jsonParser.Parse<List<MTFFeatureConfig>>(config);
                    if (mtfconfigs != null &&
                    mtfconfigs.Count > 0)
                    {
                        // Only the first entry is used; any further entries are ignored.
                        MTFFeatureConfig obj = mtfconfigs[0];
                        // Both conditions must hold: the type must be exactly "TokenAndMultiplier"
                        // (case-sensitive), and the current game id must be in the list.
                        if (obj.mtfType == "TokenAndMultiplier" && obj.games.Contains(gameActivationModel.GameId))
                        {
                            _mtfFeatureConfigEnabled = true;
                            _isTokenFairyEnabled = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    RalteroLog.LogError("Error Deserializing MTF Feature Config: " + ex.Message);
                }
            }
        }

        public void TokenFairyEnabled(bool enable)
        {
            // Logical AND with the config result. When the config allows the feature, false
            // disables it and true re-enables it; when the config does not, the result stays false
            // whatever is passed.
            _isTokenFairyEnabled = _mtfFeatureConfigEnabled & enable;
        }

        /// <summary>
        /// Returns TRUE if the control panel config token fairy is enabled.
        /// Returns FALSE otherwise.
        /// </summary>
        public bool IsTokenFairyEnabled()
        {
            return _isTokenFairyEnabled;
        }

        public void PopulateFakeOutData(Dictionary<string, List<int>> configs)
        {
            _fakeOutWeights = configs;
        }

        public void PopulateRewardsWinCategroy(Dictionary<string, object> configs)
        {
            // Each call replaces the previous categories. A missing key throws from the dictionary
            // indexer. A section that is not a Dictionary<string, object> becomes null and throws
            // when it is indexed.
            _winCategory = new Dictionary<WinType, WinRangeHolder>();
            Dictionary<string, object> smallWin1 = (configs["SmallWin1"] as Dictionary<string, object>);
            WinRangeHolder smallWin1Data = new WinRangeHolder(Convert.ToInt32(smallWin1["RangeMin"]), Convert.ToInt32(smallWin1["RangeMax"]));
            _winCategory.Add(WinType.eSmallWin_1, smallWin1Data);
            Dictionary<string, object> smallWin2 = configs["SmallWin2"] as Dictionary<string, object>;
            WinRangeHolder smallWin2Data = new WinRangeHolder(Convert.ToInt32(smallWin2["RangeMin"]), Convert.ToInt32(smallWin2["RangeMax"]));
            _winCategory.Add(WinType.eSmallWin_2, smallWin2Data);
            Dictionary<string, object> mediumWin = (configs["MediumWin"] as Dictionary<string, object>);
            WinRangeHolder mediumWinData = new WinRangeHolder(Convert.ToInt32(mediumWin["RangeMin"]), Convert.ToInt32(mediumWin["RangeMax"]));
            _winCategory.Add(WinType.eMidWin, mediumWinData);
            // The big-win range ignores any configured RangeMax and runs open-ended up to
            // Int32.MaxValue.
            int rangMaxValue = Int32.MaxValue;
            Dictionary<string, object> bigWin = (configs["BigWin"] as Dictionary<string, object>);
            WinRangeHolder bigWinData = new WinRangeHolder(Convert.ToInt32(bigWin["RangeMin"]), rangMaxValue);

            _winCategory.Add(WinType.eBigWin, bigWinData);
        }

        public Dictionary<string, List<int>> FakeOutWeightage()
        {
            return _fakeOutWeights;
        }

        public Dictionary<WinType, WinRangeHolder> RewardsWinCategory()
        {
            return _winCategory;
        }

        public void Dispose()
        {
            _winCategory = null;
            _fakeOutWeights = null;
        }
    }

    public class MTFFeatureConfig
    {
        /// <summary>
        /// Required.Always makes Newtonsoft reject JSON where this property is absent or null.
        /// </summary>
        [JsonProperty("MysticalChestType", Required = Required.Always)]
        public string mtfType { get; set; }

        [JsonProperty("GamesList", Required = Required.Always)]
        public List<string> games { get; set; }
    }
}
