/*
 * A lighter tile animation contract than ITileAnimationController. It plays by TileAnimation or by
 * string, forgets the current animation, returns to idle, and enables, disables or resets.
 */
using System;
using Raltero.Slots.Tiles.Factories;
using UnityEngine;

namespace Raltero.Slots.Tiles.Overrides
{
    public interface ITileAnimator
    {
        Animator Animator { get; }

        event Action<ITileView, string> Completed;

        void Animate(TileAnimation animationName);
        void Animate(string animation);
        void ForgetCurrentAnimation();
        void BackToIdle();
        void Enable();
        void Disable();
        void Reset();
    }
}
