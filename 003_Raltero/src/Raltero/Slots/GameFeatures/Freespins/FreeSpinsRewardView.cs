/*
 * Shows a reward popup over a dimmed screen whenever the injected reward model raises
 * ShowRequested, then reports back when the popup's animation ends. Init subscribes to the model.
 * OnShowRequested instantiates the popup prefab, fades in a newly created dark overlay and starts
 * the animation. OnAnimationCompleted fades that overlay out, destroys the popup and calls
 * NotifyCompleted on the model. The popup and overlay fields hold only the latest show, so a
 * second request before completion overwrites them.
 */
using Raltero.Slots.GameFeatures.IntroTitlePopup;
using Raltero.Slots.Utils;
using Raltero.Slots.VisualComponents.DarkReelsOverlay;
using Zenject;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Freespins
{
    public class FreeSpinsRewardView : MonoBehaviour
    {
        /// <summary>
        /// Passed to the popup's PlayAnimation together with the coin amount.
        /// </summary>
        [SerializeField]
        int popupTime = 2;

        [SerializeField]
        GameObject freeSpinsPopupOutro;

        [SerializeField]
        float fadeInTime = 1.0f;

        [SerializeField]
        float fadeOutTime = 1.0f;
        
        IFreeSpinsRewardPM rewardPM;
        IInstantiator instantiator;

        FreeSpinsPopupOutro popup;

        IFactory<SolidDarkOverlayView> darkOverlayFactory;
        SolidDarkOverlayView darkOverlay;


        [Inject]
        public void Init(IFreeSpinsRewardPM rewardedPM, IInstantiator instantiator, IFactory<SolidDarkOverlayView> darkOverlayFactory)
        {
            rewardPM = rewardedPM;
            rewardPM.ShowRequested += OnShowRequested;
            this.instantiator = instantiator;
            this.darkOverlayFactory = darkOverlayFactory;
        }

        public void OnShowRequested(long coinAmmount)
        {
            popup = instantiator.InstantiatePrefab(freeSpinsPopupOutro).GetComponent<FreeSpinsPopupOutro>();
            popup.AnimationCompleted += OnAnimationCompleted;

            darkOverlay = darkOverlayFactory.Create();
            darkOverlay.FadeIn(fadeInTime);

            popup.PlayAnimation(coinAmmount, popupTime);
        }

        public void OnAnimationCompleted()
        {
            darkOverlay.FadeOut(fadeOutTime);
            Destroy(popup.gameObject);
            rewardPM.NotifyCompleted();
        }

    }
}
