using UnityEngine;

namespace JackpotBoogie 
{
    /// <summary>
    /// Holds at most one effect camera; leaving the state returns that camera to the pool.
    /// </summary>
    public class StackedSymbolsState : StateMachineBehaviour
    {
        #region Internals
        private GameObject _effect;

        #region Public
        public ICharacterItemEffectExecutor CharacterItemEffectExecutor { private get; set; }

        /// <summary>
        /// Set by StackedSymbolAnimationInjector before ShowEffect is called.
        /// </summary>
        public Rect CameraViewRect { private get; set; }

        public StackedCamerasGroup StackedCamerasGroupTag { private get; set; }
        #endregion

        #endregion

        #region StateMachineBehaviour Impl

        // OnStateEnter is called before OnStateEnter is called on any state inside this state machine
        override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateEnter(animator, stateInfo, layerIndex);
        }

        // OnStateExit is called before OnStateExit is called on any state inside this state machine
        override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            base.OnStateExit(animator, stateInfo, layerIndex);
            // Exiting the state always releases the camera, so it never stays out of the pool.
            RemoveEffect();
        }
        #endregion

        #region Effects
        #region Effects : Animator Commands
        /// <summary>
        /// Creates the character effect for the gameobject, replacing any existing one
        /// </summary>
        public void ShowEffect()
        {
            // The existing effect is released first, so the previous camera goes back to the pool
            // and is not lost.
            if (_effect != null)
            {
                RemoveEffect();
            }

            // The result may be null when the pool is exhausted.
            _effect = CharacterItemEffectExecutor.ShowEffect(StackedCamerasGroupTag, CameraViewRect);
        }

        public void RemoveEffect()
        {
            if (_effect == null)
            {
                return;
            }

            CharacterItemEffectExecutor.RemoveEffect(_effect);
            _effect = null;
        }
        #endregion
        #endregion
    }
}
