/*
 * Drives the transition animator from the presentation model. Each Requested event subscribes a
 * handler to a state behaviour on this object's Animator, then sets the matching trigger on the
 * transition prefab's Animator. When the animation enters or leaves the watched state, the handler
 * reports back to the presentation model. Apart from the splash-fade handler, each handler
 * detaches itself first, so it reports only once per request.
 */
namespace Raltero.Slots.RichesOfEgypt.Transitions {
    using Animation;
    using GameFeatures.Transitions;
    using UnityEngine;
    using Zenject;

    public class GameTransitionsContainerView : MonoBehaviour {
        [SerializeField]
        private GameObject transitionPrefab;

        private IGameTransitionsContainerPM gameTransitionsContainerPM;

        /// <summary>
        /// These strings must match trigger parameters in the transition prefab's animator
        /// controller.
        /// </summary>
        private string introTrigger = "TriggerIntro";
        private string freespinsIntroTrigger = "TriggerFreespinsIntro";
        private string freespinsOutroTrigger = "TriggerFreespinsOutro";
        private string hotmodeTrigger = "TriggerHotModeIntro";

        [Inject]
        public void Initialize(IGameTransitionsContainerPM gameTransitionsContainerPM) {
            this.gameTransitionsContainerPM = gameTransitionsContainerPM;
            // Subscribed once at injection; every later request from the presentation model
            // reaches these handlers.
            this.gameTransitionsContainerPM.IntroAnimationRequested += OnIntroAnimationRequested;
            this.gameTransitionsContainerPM.FreespinsIntroRequested += OnFreespinsIntroRequested;
            this.gameTransitionsContainerPM.FreespinsOutroRequested += OnFreespinsOutroRequested;
            this.gameTransitionsContainerPM.HotmodeIntroRequested += OnHotmodeIntroRequested;
        }

        private void OnIntroAnimationRequested() {
            // Subscribing before playTrigger attaches the handlers before the animation can reach
            // the watched states; the splash fade is reported on state exit, the intro end on
            // state entry.
            GetComponent<Animator>().GetBehaviour<GameIntroSplashScreenFadeCompleteEvent>().OnStateExited += OnIntroSplashScreenFadeCompleted;
            GetComponent<Animator>().GetBehaviour<GameIntroCompleteEvent>().OnStateEntered += OnIntroCompleted;

            playTrigger(introTrigger);
        }

        private void OnIntroSplashScreenFadeCompleted(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
            gameTransitionsContainerPM.SplashScreenCompleted();
        }

        public void OnIntroCompleted(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
            GetComponent<Animator>().GetBehaviour<GameIntroCompleteEvent>().OnStateEntered -= OnIntroCompleted;
            gameTransitionsContainerPM.IntroCompleted();
        }

        private void playTrigger(string trigger) {
            // The trigger goes to the prefab's Animator, whereas the handlers are looked up on
            // this GameObject's Animator.
            transitionPrefab.GetComponent<Animator>().SetTrigger(trigger);
        }

        private void OnFreespinsIntroRequested() {
            GetComponent<Animator>().GetBehaviour<FreeSpinsIntroCompleteEvent>().OnStateEntered += OnFreeSpinsIntroCompleted;

            playTrigger(freespinsIntroTrigger);
        }

        public void OnFreespinsOutroRequested() {
            GetComponent<Animator>().GetBehaviour<FreeSpinsOutroFadeInCompleteEvent>().OnStateEntered += OnFreeSpinsOutroCompleted;

            playTrigger(freespinsOutroTrigger);
        }

        public void OnHotmodeIntroRequested() {
            // Hot mode watches two states: entering the first plays the hot-mode sound, and
            // entering the second ends the intro.
            HotModeIntroStartedEvent eventStart = GetComponent<Animator>().GetBehaviour<HotModeIntroStartedEvent>();
            HotModeIntroCompleteEvent eventComplete = GetComponent<Animator>().GetBehaviour<HotModeIntroCompleteEvent>();

            eventStart.OnStateEntered += OnHotModeIntroStarted;
            eventComplete.OnStateEntered += OnHotModeIntroCompleted;

            playTrigger(hotmodeTrigger);
        }

        public void OnHotModeIntroCompleted(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
            GetComponent<Animator>().GetBehaviour<HotModeIntroCompleteEvent>().OnStateEntered -= OnHotModeIntroCompleted;
            // Hot-mode completion reports FreespinsIntroCompleted, the same call the normal
            // free-spins intro makes, so the free-spins ambiance starts and PlayFreespinsIntroTask
            // finishes either way.
            gameTransitionsContainerPM.FreespinsIntroCompleted();
        }

        public void OnFreeSpinsIntroCompleted(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
            GetComponent<Animator>().GetBehaviour<FreeSpinsIntroCompleteEvent>().OnStateEntered -= OnFreeSpinsIntroCompleted;
            gameTransitionsContainerPM.FreespinsIntroCompleted();
        }

        public void OnFreeSpinsOutroCompleted(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
            GetComponent<Animator>().GetBehaviour<FreeSpinsOutroFadeInCompleteEvent>().OnStateEntered -= OnFreeSpinsOutroCompleted;
            gameTransitionsContainerPM.FreespinsOutroCompleted();
        }

        public void OnHotModeIntroStarted(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
            GetComponent<Animator>().GetBehaviour<HotModeIntroStartedEvent>().OnStateEntered -= OnHotModeIntroStarted;
            gameTransitionsContainerPM.HotModeIntroStarted();
        }

        /// <summary>
        /// Public and not called within this class; it forwards the reels-hidden moment so the
        /// presentation model makes the scatters visible.
        /// </summary>
        public void OnFreespinsIntroReelsHided() {
            gameTransitionsContainerPM.NotifyFreespinsIntroReelHided();
        }
    }
}
