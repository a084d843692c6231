/*
 * Sequence condition that holds only when the attention animation model reports a free game symbol
 * row on the given reel and on every attention reel listed before it. It walks the model's reel
 * list backwards from that reel's position and fails on the first reel whose row is negative.
 */
using System.Linq;
using Raltero.Slots.GameFeatures.Attention;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.Reels.Conditions
{
    [SPKCondition("HasFreeGameSymbolOnAttentionReelsSoFar", false)]
    [SPKParameter("Until reel", typeof(int), Index = 0)]
    public class HasFreeGameSymbolOnAttentionReelsSoFarCondition : ICondition
    {
        private int _reelIndex;
        private IAttentionAnimationModel _attentionAnimationModel;

        public HasFreeGameSymbolOnAttentionReelsSoFarCondition(int reelIndex, IAttentionAnimationModel attentionAnimationModel)
        {
            _reelIndex = reelIndex;
            _attentionAnimationModel = attentionAnimationModel;
        }
        public bool isMet()
        {
            // Iterate through the attention animation reels
            for (int i = _attentionAnimationModel.Reels.IndexOf(_reelIndex); 
                i >= 0 && _attentionAnimationModel.Reels[i] >= _attentionAnimationModel.Reels.Min(); i--)
            {
                // Verify if there's no free game symbol stop on a previous reel.
                if (_attentionAnimationModel.GetRowFreeGameSymbol(_attentionAnimationModel.Reels[i]) < 0)
                {
                    return false;
                }
            }

            // Also returned when the reel is absent from the attention reels, since IndexOf gives
            // -1 and the loop never runs. Example: with reels [1, 3, 4] and reel 3, reels 3 and
            // then 1 are checked, and 4 is never checked.
            return true;

        }
    }
}
