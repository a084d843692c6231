/*
 * Runs the free-spin intro and outro transitions, each with a completion callback. It raises
 * events for intro requests, intro completion and the screen being obscured, and starts or stops
 * background music. The two delegates match the signatures of PlayBackgroundMusic and the outro
 * method.
 */
using System;

namespace Raltero.Slots.Transitions
{
    public interface IGameTransitionPM
    {
        event Action FreeSpinsPlayIntroRequested;
        event Action FreeSpinsOnIntroTransitionsComplete;

        event Action FreeSpinsOnScreenObsecured;

        void FreeSpinsPlayIntroTransition(Action complete);
        void FreespinsIntroCompleted();
        void FreeSpinsPlayOutroTransition(Action complete);
        

        void PlayBackgroundMusic();
        void StopBackgroundMusic();
    }

    public delegate void PlayBackgroundMusic();
    public delegate void PlayFreeSpinsOutroTransition(Action complete);
}
