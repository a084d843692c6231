/*
 * Shows or hides one transition GameObject. Awake hides it, Init registers this view with the
 * presenter, and the run and reset calls toggle its active state.
 */
using UnityEngine;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.MagicMoney
{
    public class MMTransitionAnimationView : MonoBehaviour
    {
        public GameObject TransitionAnimationObject;
        private MMTransitionAnimationPresenter _mMTransitionAnimationPresenter;
        
        [Inject]
        public void Init(MMTransitionAnimationPresenter mMTransitionAnimationPresenter)
        {
            _mMTransitionAnimationPresenter = mMTransitionAnimationPresenter;
            _mMTransitionAnimationPresenter.View = this;
        }
        
        private void Awake()
        {
            TransitionAnimationObject.SetActive(false);
        }
        
        public void RunTransitionAnimation()
        {
            TransitionAnimationObject.SetActive(true);
        }
        
        public void ResetTransitionAnimation()
        {
            TransitionAnimationObject.SetActive(false);
        }
    }
}
