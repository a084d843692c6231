using System;

namespace Diamond
{
    /// <summary>
    /// Presenter contract for the huge-win view: it plays on ShowAnim, reveals on RevealScatter and
    /// reports back through ScattersInPosition and ScattersCompleted.
    /// </summary>
    public interface IDiamondRevealingScatterContainerHugeWinPM : IDisposable
    {
        event Action ShowAnim;

        event Action<int, ScatterInfo> RevealScatter;

        void ScattersInPosition();

        void ScattersCompleted();
    }
}
