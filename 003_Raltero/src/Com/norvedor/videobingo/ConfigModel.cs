/*
 * Holds game configuration: bet options, per-type pattern multipliers taken from the pay table,
 * and the jackpot bingo count. It can be filled from JSON text, from a JObject or from an
 * IVbEngineConfig, and only the last of these sets jackpotBingoCount. DeviceType is static, so
 * every ConfigModel instance shares it.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.norvedor.videobingo
{
    public class ConfigModel : VBModel
    {
        public enum ENUM_DEVICE_TYPE
        {
            Default=-1,
            Tablet,
            Phone,
            WEBGL,
            Android,
            iOS,
            /// <summary>
            /// PHONE and TABLET are aliases with the same values as Phone and Tablet.
            /// </summary>
            PHONE = Phone,
            TABLET = Tablet
        };
        public static ENUM_DEVICE_TYPE DeviceType { get; set; }
        public bool isPhone { get { return DeviceType == ENUM_DEVICE_TYPE.Phone; } }
        public bool IsNewToolbarActive { get; private set; }

        public List<long> betOptions;
        public float jackpotBetMultipler = 1.0f;
        public List<int> normalPatternsMultiplier, bonusPatternsMultiplier, extraPatternsMultiplier;
        public int jackpotBingoCount;

        public ConfigModel()
        {
            IsNewToolbarActive = true;
        }

        public void LoadData(string data)
        {
            var config = JObject.Parse(data);
            LoadData(config);
        }

        public void LoadData(JObject data)
        {
            // Expects the keys "betOptions" and "payTable"; a missing key makes data[...] null,
            // and the ToString call on it throws.
            betOptions = JsonConvert.DeserializeObject<List<long>>(data["betOptions"].ToString());
            List<PayTableVO> payTable = JsonConvert.DeserializeObject<List<PayTableVO>>(data["payTable"].ToString());

            // Each multiplier list is null when the pay table has no entry with that id.
            normalPatternsMultiplier = getMultiplierByType(PayTableVO.NORMAL_MATCH, payTable);
            bonusPatternsMultiplier = getMultiplierByType(PayTableVO.BONUS_MATCH, payTable);
            extraPatternsMultiplier = getMultiplierByType(PayTableVO.EXTRA_MATCH, payTable);
        }

        public void LoadData(IVbEngineConfig config)
        {
            betOptions = config.GetBetOptions();
            List<PayTableVO> payTable = config.GetPaytable();

            normalPatternsMultiplier = getMultiplierByType(PayTableVO.NORMAL_MATCH, payTable);
            bonusPatternsMultiplier = getMultiplierByType(PayTableVO.BONUS_MATCH, payTable);
            extraPatternsMultiplier = getMultiplierByType(PayTableVO.EXTRA_MATCH, payTable);
            jackpotBingoCount = GetJackpotBingoCount(config.GetPaytables());
        }

        private List<int> getMultiplierByType(string type, List<PayTableVO> vos)
        {
            // Returns the list of the first entry whose id matches.
            foreach (var vo in vos)
            {
                if (vo.id == type)
                {
                    return vo.patternCountMultiplier;
                }
            }
            return null;
        }

        private int GetJackpotBingoCount(Dictionary<string, VBCommonPayTable> payTables)
        {
            // Starts at 5 and takes the value from the first "bingoCountJackpotMatcher" in the
            // "primary" pay table; the dictionary indexer throws KeyNotFoundException if "primary"
            // is absent.
            var retVal = 5;
            foreach (var matcher in payTables["primary"].Matchers)
            {
                if (matcher.Type == "bingoCountJackpotMatcher")
                {
                    retVal = matcher.jackpotBingoCount;
                    break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Walks from the last option down and returns the first index whose option is at most
        /// betAmount. With ascending options [10, 20, 50], an amount of 30 gives 1 and 50 gives 2,
        /// while an amount below every option, such as 5, falls back to 0.
        /// </summary>
        public int GetBetIndexForAmount(int betAmount)
        {
            int betIndex = 0;
            int i = betOptions.Count - 1;
            while (i >= 0)
            {
                if (betAmount >= betOptions[i])
                {
                    betIndex = i;
                    break;
                }
                i--;
            }
            return betIndex;
        }
    }
}
