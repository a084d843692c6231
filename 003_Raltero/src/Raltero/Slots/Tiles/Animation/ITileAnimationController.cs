/*
 * Drives a tile's Animator. It plays one-shot or looping animations by TileAnimation or by string,
 * optionally with a value, and stops them. It also enables, disables or resets the controller.
 * Completed reports the tile and an animation name.
 */
using System;
using Raltero.Slots.Tiles.Factories;
using UnityEngine;

namespace Raltero.Slots.Tiles.Animation
{
    public interface ITileAnimationController
    {
        Animator Animator { get; }

        event Action<ITileView, string> Completed;

        void Animate(TileAnimation animationName);
        void Animate(string animation);
        void StopAnimation();
        void Enable();
        void Disable();
        void Reset();
        void Animate(TileAnimation animationName, ValueType value);
        void LoopAnimation(TileAnimation animationName);
        void StopLoopAnimation();
        void StopLoopAnimation(TileAnimation animationName);
        void StopAnimation(TileAnimation animationName);
    }
}
