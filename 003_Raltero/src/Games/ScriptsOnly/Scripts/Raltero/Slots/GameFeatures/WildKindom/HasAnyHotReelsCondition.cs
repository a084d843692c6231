/*
 * Condition that holds whenever the current reel grid id is not the BASEGAME name, and that
 * records the result in the shared HotReelConfig. For other grid ids it takes the part after the
 * first '_' as a list of characters. For example, "FS_135" gives '1', '3', '5', which is 3
 * entries, so the condition is met. An id such as "FS_" leaves nothing after the underscore, so it
 * returns false while still recording true.
 */
using Raltero.Slots.Sequences.Conditions;
using System.Collections.Generic;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Services.Providers;
using System.Linq;
using Raltero.Slots.GameStates;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.WildKindom
{
    [SPKCondition("HasHotReels", false)]
    public class HasAnyHotReelsCondition : ICondition
    {
        private ISpinDataProvider _spinDataProvider;
        private HotReelConfig _hotReelConfig;

        public HasAnyHotReelsCondition(ISpinDataProvider spinDataProvider,
                                        HotReelConfig hotReelConfig)
        {
            _spinDataProvider = spinDataProvider;
            _hotReelConfig = hotReelConfig;
        }

        public bool isMet()
        {
            bool isMet = false;
            string currentFreeSpinType = _spinDataProvider.CurrentReelGridId;
            
            if (currentFreeSpinType != GameModeEnum.BASEGAME.ToString())
            {
                // A non-base grid id is expected to contain '_'; index 1 is the text between the
                // first and second underscore.
                string freeSpinType = currentFreeSpinType.Split('_')[1];
                List<char> ids = freeSpinType.ToCharArray().ToList();
                if (ids.Count > 0)
                {
                    isMet = true;
                }
                // Recorded whenever the grid is not base game, whether or not any characters were
                // found.
                _hotReelConfig.setHotReelCondition(true);
            }
            else 
            {
                _hotReelConfig.setHotReelCondition(false);
                isMet = false;
            }
            return isMet;
        }
    }
}
