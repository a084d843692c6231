/*
 * Holds the name of the active tumbling animation config, starting at REGULAR, and resolves
 * per-reel settings for that name through the tumbling reels config. Setting the same name again
 * is ignored, so AnimationConfigChanged fires only on a real change. The enum overload passes the
 * enum's name on to the string overload.
 */
using System;
using Raltero.Slots.Reels.Models;

namespace Raltero.Slots.Reels.Tumbling
{
    public class TumblingReelsAnimationModel : IReelsAnimationChanger, ITumblingAnimationGetter
    {
        public event Action AnimationConfigChanged = () => { };

        private ITumblingReelsConfig _tumblingReelsConfig;
        private string _currentAnimationConfig = ReelAnimationConfig.REGULAR.ToString();

        public TumblingReelsAnimationModel(ITumblingReelsConfig tumblingReelsConfig)
        {
            _tumblingReelsConfig = tumblingReelsConfig;
        }

        public void ChangeAnimationConfig(ReelAnimationConfig newAnimationConfig)
        {
            ChangeAnimationConfig(newAnimationConfig.ToString());
        }

        public void ChangeAnimationConfig(string newAnimationConfig)
        {
            if (newAnimationConfig == _currentAnimationConfig) return;
            
            _currentAnimationConfig = newAnimationConfig;
            AnimationConfigChanged();
        }
        
        public TumblingReelAnimConfig GetCurrentReelAnimationConfigForReel(int reelIndex)
        {
            // The config throws if no animation set has the current name.
            return _tumblingReelsConfig.GetReelConfig(_currentAnimationConfig, reelIndex);
        }
    }
}
