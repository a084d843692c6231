/*
 * Plays the lobby reveal timeline and raises OnRevealCompleted when it stops. It unsubscribes
 * first, so the handler runs once per reveal.
 */
using System;
using UnityEngine;
using UnityEngine.Playables;

namespace RALTERO.Modules.HostNotifications
{
    public class FTUESublobbiesTutorialController : MonoBehaviour
    {
        /// <summary>
        /// The empty default delegate keeps the event non-null.
        /// </summary>
        public event Action OnRevealCompleted = delegate { };
        [SerializeField] private PlayableDirector revealLobbiesDirector;

        public void RevealLobbies()
        {
            revealLobbiesDirector.stopped += RevealAnimationEnded;
            revealLobbiesDirector.Play();
        }

        private void RevealAnimationEnded(PlayableDirector director)
        {
            revealLobbiesDirector.stopped -= RevealAnimationEnded;
            OnRevealCompleted?.Invoke();
        }
    }
}
