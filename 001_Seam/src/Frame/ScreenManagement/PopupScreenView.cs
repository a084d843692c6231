/*
 * Base behaviour for popup prefabs. It routes the device back key to one mapped button, plays
 * optional show and hide sounds, triggers open and close animations and destroys the popup when
 * closing ends. Start subscribes to IBackButtonProxy and CleanButtons unsubscribes; CleanButtons
 * runs both when closing starts and on destroy. Closing either waits for a NotifyOnEnterState
 * behaviour on the Animator to report a state entered after the Close trigger, or destroys at
 * once. OnDestroy then raises PopupClosed with this GameObject.
 */
using System;
using Frame.Analytics;
using Frame.Animation;
using Frame.EventBus;
using Frame.Utils;
using Frame.Utils.Dependency;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Frame.ScreenManagement
{
    public class PopupScreenView : MonoBehaviour
    {
        [SerializeField]
        protected Button CloseButton;
        
        [SerializeField]
        protected Animator Animator;
        
        [SerializeField]
        protected bool playShowSound = false;
        
        [SerializeField]
        protected AudioSource showPopupSound;
        
        [SerializeField]
        protected bool playHideSound = false;
        
        [SerializeField]
        protected AudioSource hidePopupSound;

        public event Action<GameObject> PopupClosed;

        protected const string CloseTriggerName = "Close";
        protected const string OpenTriggerName = "Open";
        /// <summary>
        /// The trigger hashes are computed once and shared, so SetTrigger does not hash the names
        /// on each call.
        /// </summary>
        private static readonly int Open = Animator.StringToHash(OpenTriggerName);
        private static readonly int Close = Animator.StringToHash(CloseTriggerName);

        public bool HasOwnDarkOverlay = false;
        
        [Inject]
        protected IBackButtonProxy _backButtonProxy;

        [Inject] 
        protected IScreenModel _screenModel;

        private Button _mappedBackButton;

        /// <summary>
        /// A button mapped through SetMappedBackButton before Start takes precedence; the back key
        /// falls back to CloseButton only when nothing was mapped.
        /// </summary>
        protected virtual void Start()
        {
            if (_mappedBackButton == null)
            {
                _mappedBackButton = CloseButton;
            }
            _backButtonProxy.BackButtonPressed += OnBackButtonPressed;
        }

        protected virtual void OnDestroy()
        {
            // Clearing subscribers right after the raise means each one hears it at most once.
            PopupClosed?.Invoke(gameObject);
            PopupClosed = null;
            CleanButtons();
        }
        
        public virtual void SetParams(object paramsObject)
        {
        }
        
        public void StartClosePopup()
        {
            if (playHideSound)
            {
                hidePopupSound?.Play();
            }
            CleanButtons();
            // Without an Animator, or without a NotifyOnEnterState behaviour on it, the popup is
            // destroyed immediately instead of waiting for an outro.
            if (Animator != null)
            {
                var notifyOnEnterState = Animator.GetBehaviour<NotifyOnEnterState>();
                if (notifyOnEnterState != null)
                {
                    notifyOnEnterState.StateEntered += OnOutroCompleted;
                    Animator.SetTrigger(Close);
                    return;
                }
            }
            ClosePopup();
        }
        
        protected virtual void CleanButtons()
        {
            if (CloseButton != null)
            {
                CloseButton.onClick.RemoveAllListeners();
            }
            _backButtonProxy.BackButtonPressed -= OnBackButtonPressed;
        }
        
        public void OpenPopup()
        {
            if (Animator != null)
            {
                Animator.SetTrigger(Open);
            }
            
        }
        
        public void PlayShowSound()
        {
            if (playShowSound)
            {
                showPopupSound?.Play();
            }
        }

        public void SetMappedBackButton(Button button)
        {
            _mappedBackButton = button;
        }

        /// <summary>
        /// Every open popup receives the back key event. Only the popup the screen model records as
        /// top acts, or any popup when none is recorded. It acts by invoking the mapped button's
        /// onClick, so the same handlers run as for a tap. A missing or inactive mapped button
        /// makes this a no-op.
        /// </summary>
        private void OnBackButtonPressed()
        {
            if(_mappedBackButton == null)
            {
                return;
            }
            
            if (!_mappedBackButton.gameObject.activeInHierarchy)
            {
                return;
            }

            if (_screenModel.CurrentPopupOnTopTransform == null || _screenModel.CurrentPopupOnTopTransform == transform)
            {
                _mappedBackButton.onClick.Invoke();
            }
        }

        private void OnOutroCompleted(AnimatorStateInfo obj)
        {
            ClosePopup();
        }
        
        public virtual void ClosePopup()
        {
            Destroy(gameObject);
        }
    }
}
