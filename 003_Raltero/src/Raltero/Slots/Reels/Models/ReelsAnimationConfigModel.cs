/*
 * Tracks which named reel-spin animation config is active, starting at REGULAR, and maps each name
 * to a per-reel list of animation settings. A name can be set from the enum or as a raw string.
 * AnimationConfigChanged fires only when the name actually changes. Readers either parse the name
 * back to the enum or index the active list by reel. Dispose drops all subscribers.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.Reels.Data;
using Raltero.Slots.Reels.Models.Exceptions;

namespace Raltero.Slots.Reels.Models
{
    public class ReelsAnimationConfigModel : IReelsAnimationChanger, IReelsAnimationGetter, IDisposable
    {
        public event Action AnimationConfigChanged;

        private string _currentAnimationConfig = ReelAnimationConfig.REGULAR.ToString();

        private readonly Dictionary<string, List<ReelSpinAnimationConfigVO>> _animationConfigs;

        public ReelsAnimationConfigModel(Dictionary<string, List<ReelSpinAnimationConfigVO>> configs)
        {
            _animationConfigs = configs;
        }

        public ReelAnimationConfig GetCurrentReelAnimationConfig()
        {
            // A name set through the string overload that is not an enum member makes Enum.Parse
            // throw ArgumentException.
            return (ReelAnimationConfig)Enum.Parse(typeof(ReelAnimationConfig), _currentAnimationConfig);
        }

        /// <summary>
        /// Throws NoAnimationConfigException when no list exists for the active name. A reel index
        /// outside the list throws from the List indexer.
        /// </summary>
        public IReelSpinAnimationConfig GetCurrentReelAnimationConfigForReel(int reelIndex)
        {
            if (_animationConfigs.ContainsKey(_currentAnimationConfig))
            {
                return _animationConfigs[_currentAnimationConfig][reelIndex];
            }
            else
            {
                throw new NoAnimationConfigException("The animation config is not configured: " + _currentAnimationConfig);
            }
        }

        public void ChangeAnimationConfig(ReelAnimationConfig newAnimationConfig)
        {
            ChangeAnimationConfig(newAnimationConfig.ToString());
        }

        public void ChangeAnimationConfig(string newAnimationConfig)
        {
            // The comparison is exact and case-sensitive. Setting the current name again raises no
            // event.
            if (newAnimationConfig != _currentAnimationConfig)
            {
                _currentAnimationConfig = newAnimationConfig;

                if (AnimationConfigChanged != null)
                {
                    AnimationConfigChanged();
                }
            }
        }

        public void Dispose()
        {
            // Inside the declaring class, assigning null clears every handler at once.
            AnimationConfigChanged = null;
        }
    }
}
