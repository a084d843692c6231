/*
 * Coordinates teardown of the rocket view. The view marks the rocket as in progress when it is
 * injected. A fade request is then either forwarded to that view or answered at once with
 * RocketFadeCompleted when no rocket is showing. The view answers by calling NotifyFadeCompleted,
 * which clears the flag and raises the same completion event.
 */
using System;

namespace Raltero.Slots.GameFeatures.Rocket.View
{
    public class RocketPM : IRocketExecutor, IRocketPM, IDisposable
    {
        public bool rocketInProgress = false;

        public event Action FadeRocketRequested;
        public event Action RocketFadeCompleted;

        public void NotifyRocketInProgress()
        {
            rocketInProgress = true;
        }

        public void NotifyFadeCompleted()
        {
            rocketInProgress = false;
            if (RocketFadeCompleted != null)
            {
                RocketFadeCompleted();
            }
        }

        public void RequestFade()
        {           
            // While a rocket is on screen, completion waits for the subscribed view to call
            // NotifyFadeCompleted.
            if(rocketInProgress == true)
            {    
                if (FadeRocketRequested != null)
                {
                    FadeRocketRequested();
                }
            }
            else
            {  
                RocketFadeCompleted?.Invoke();   
            }
        }

        public void Dispose()
        {
            // Clearing both events detaches every subscriber when the container disposes this
            // object.
            FadeRocketRequested = null;
            RocketFadeCompleted = null;
        }
    }
}
