/*
 * Sequence task that, outside base game, passes the characters after '_' in the reel grid id to
 * HotReelConfig, which works out the ordered hot reels. It then switches the reel animation config
 * to "HotReels" in every mode and completes at once. It must run before ShowHotReelTask reads the
 * hot reel list.
 */
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services.Providers;
using Zenject;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.GameStates;
using System.Collections.Generic;
using System.Linq;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.WildKindom
{
    [SPKTask("WKHotReelsTask")]
    public class HotReelsTask : AbstractTask
    {
        IReelsAnimationChanger reelsConfig;
        private HasAnyHotReelsCondition hasHotReels;
        private ISpinDataProvider _spinDataProvider;
        private HotReelConfig _hotReelConfig;
        /// <summary>
        /// Key passed to ChangeAnimationConfig.
        /// </summary>
        private string configType = "HotReels";

        [Inject]
        public void Init(IReelsAnimationChanger reelsConfig, ISpinDataProvider spinDataProvider, HotReelConfig hotReelConfig)
        {
            this.reelsConfig = reelsConfig;
            _spinDataProvider = spinDataProvider;
            _hotReelConfig = hotReelConfig;
        }

        public override void Execute()
        {
            string currentFreeSpinType = _spinDataProvider.CurrentReelGridId;

            if (currentFreeSpinType != GameModeEnum.BASEGAME.ToString())
            {
                // Example: "FS_14" gives '1' and '4', meaning reels one and four.
                string freeSpinType = currentFreeSpinType.Split('_')[1];
                List<char> ids = freeSpinType.ToCharArray().ToList();
                _hotReelConfig.setHotReelIds(ids);
            }
            // Runs in base game too, where the hot reel list is left as it was.
            reelsConfig.ChangeAnimationConfig(configType);
            Complete();
        }
    }
}
