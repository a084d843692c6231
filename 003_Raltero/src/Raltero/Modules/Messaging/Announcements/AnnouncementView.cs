/*
 * Banner that shows an announcement image with a change animation and reports clicks. Injection
 * supplies a presenter; Start registers this view with it and OnDestroy disposes it, so the
 * presenter's work is tied to the view object's lifetime. Clicks arrive through
 * ShowCurrentAnnouncement and are passed on as OnClicked.
 */
using System;
using Frame.AssetLoading;
using Frame.ScreenManagement;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Modules.Messaging.Announcements
{
    public class AnnouncementView : MonoBehaviour
    {
        private Presenter<AnnouncementView> _presenter;

        // Promo images
        [Header("Promo images")]
        [SerializeField]
        private RawImage _currentPromotionImage;
        [SerializeField]
        private RawImage _oldPromotionImage;
        [SerializeField]
        private Texture2D _defaultTexture;
        
        // Animation
        [Header("Animation")]
        [SerializeField]
        private Animator _animator;
        [SerializeField]
        private string _changePromotionTrigger;

        public event Action OnClicked;

        [Inject]
        private void Init(Presenter<AnnouncementView> presenter)
        {
            _presenter = presenter;
        }

        #region MonoBehaviour Lifecyle

        /// <summary>
        /// Both images start with the default texture, so the banner shows it until a first
        /// announcement image is set.
        /// </summary>
        private void Awake()
        {
            _currentPromotionImage.texture = _defaultTexture;
            _oldPromotionImage.texture = _defaultTexture;
        }

        private void Start()
        {
            _presenter.RegisterView(this);
        }

        private void OnDestroy()
        {
            _presenter.Dispose();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Set announcement background image
        /// </summary>
        /// <param name="texture">Background image</param>
        public void SetAnnouncementImage(Texture2D texture)
        {
            // A new texture moves the current one into the old image and fires the change trigger,
            // while the same texture again changes nothing. Null falls back to the default texture
            // and animates only when the default is not already shown, so repeated nulls never
            // retrigger the animation.
            if(texture != null)
            {
                if(texture != _currentPromotionImage.texture)
                {
                    _oldPromotionImage.texture = _currentPromotionImage.texture;
                    _currentPromotionImage.texture = texture;
                    _animator.SetTrigger(_changePromotionTrigger);
                }
            }
            else
            {
                if(_currentPromotionImage.texture != _defaultTexture)
                {
                    _oldPromotionImage.texture = _currentPromotionImage.texture;
                    _currentPromotionImage.texture = _defaultTexture;
                    _animator.SetTrigger(_changePromotionTrigger);
                }
                else
                {
                    _currentPromotionImage.texture = _defaultTexture;
                }
            }
        }
        
        #endregion
        
        /// <summary>
        /// Called when the current announcement must be shown
        /// </summary>
        public void ShowCurrentAnnouncement()
        {
            OnClicked?.Invoke();
        }

    }
}
