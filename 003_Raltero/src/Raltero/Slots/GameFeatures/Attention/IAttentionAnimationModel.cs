/*
 * Attention animation data: the reels involved, whether an animation is needed, and a row per reel
 * index. AttentionAudio has five reel entries.
 */
using System.Collections.Generic;

namespace Raltero.Slots.GameFeatures.Attention {
  public enum AttentionAudio {
      AttentionReel1,
      AttentionReel2,
      AttentionReel3,
      AttentionReel4,
      AttentionReel5
  }

  public interface IAttentionAnimationModel {
    List<int> Reels { get; }

    bool IsAttentionAnimationNeeded();
    int GetRowFreeGameSymbol(int reelIndex);
  }
}
