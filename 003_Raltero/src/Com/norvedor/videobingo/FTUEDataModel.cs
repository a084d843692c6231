/*
 * Parses one JSON object that holds five dialog definitions, each under its own key, into
 * FTUEDialogVO fields, and returns each through its own getter. The getters return null until
 * LoadDataFromString has run.
 */
using System;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace com.norvedor.videobingo
{
    public class FTUEDataModel : VBModel
    {
        /// <summary>
        /// These keys are looked up in the top-level object passed to LoadDataFromString.
        /// </summary>
        public const string KEY_FIRST_TIME_WAGER_VO = "FirstTimeWager";
        public const string KEY_FIRST_TIME_DAUB_VO = "FirstTimeDaub";
        public const string KEY_FIRST_TIME_SWIPE_VO = "FirstTimeSwipe";
        public const string KEY_FREE_SINGLEDAUB_PU_VO = "FreeSingleDaubPU";
        public const string KEY_FREE_EXTRADAUB_PU_VO = "FreeExtraDaubPU";

        private FTUEDialogVO FirstTimeWagerScreenVO;
        private FTUEDialogVO FirstTimeMainGameDaubVO;
        private FTUEDialogVO FirstTimeMainGameSwipeVO;
        private FTUEDialogVO FreeSingleDaubPowerupVO;
        private FTUEDialogVO FreeExtraDaubPowerupVO;

        public void LoadDataFromString( String data)
        {
            var settings = new JsonSerializerSettings();
            settings.MissingMemberHandling = MissingMemberHandling.Ignore; // To deserialize even if JSON misses some properties
            var ftue = JObject.Parse(data);
            // Each key must be present: a missing one makes ftue[key] null and its ToString call
            // throws. Fields assigned earlier in the method then keep their new values and later
            // ones keep their old values.
            FirstTimeWagerScreenVO = JsonConvert.DeserializeObject<FTUEDialogVO>(ftue[KEY_FIRST_TIME_WAGER_VO].ToString(), settings);
            FirstTimeMainGameDaubVO = JsonConvert.DeserializeObject<FTUEDialogVO>(ftue[KEY_FIRST_TIME_DAUB_VO].ToString(), settings);
            FirstTimeMainGameSwipeVO = JsonConvert.DeserializeObject<FTUEDialogVO>(ftue[KEY_FIRST_TIME_SWIPE_VO].ToString(), settings);
            FreeSingleDaubPowerupVO = JsonConvert.DeserializeObject<FTUEDialogVO>(ftue[KEY_FREE_SINGLEDAUB_PU_VO].ToString(), settings);
            FreeExtraDaubPowerupVO = JsonConvert.DeserializeObject<FTUEDialogVO>(ftue[KEY_FREE_EXTRADAUB_PU_VO].ToString(), settings);
        }

        public FTUEDialogVO GetWagerScreenData()
        {
            // Returns the stored object itself, so changes a caller makes show up in later calls.
            return FirstTimeWagerScreenVO;
        }

        public FTUEDialogVO GetMaingameDaubData()
        {
            return FirstTimeMainGameDaubVO;
        }

        public FTUEDialogVO GetMaingameSwipeData()
        {
            return FirstTimeMainGameSwipeVO;
        }

        public FTUEDialogVO GetSingleDaubPUData() {
            return FreeSingleDaubPowerupVO;
        }

        public FTUEDialogVO GetExtraDaubPUData() {
            return FreeExtraDaubPowerupVO;
        }

    }
}
