/*
 * Presents the free spins award. On each ShowRequested from the model, it instantiates the intro
 * popup prefab, fades in a dark overlay created by the factory, and plays the popup with the
 * count, multiplier and hold time. When the popup reports that its animation is done, the overlay
 * fades out, the popup object is destroyed and the model is told the step is complete.
 */
using Raltero.Slots.VisualComponents.DarkReelsOverlay;
using Zenject;
using UnityEngine;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Event;

namespace Raltero.Slots.GameFeatures.Freespins
{
    public class FreeSpinsAwardedView : MonoBehaviour
    {
        private IFreeSpinsAwardedPM awardedPM;
        [SerializeField]
        float fadeInTime = 1.0f;
        [SerializeField]
        float fadeOutTime = 1.0f;
        [SerializeField]
        GameObject freeSpinsPopupIntro;
        [SerializeField]
        int popupTime = 2;

        IInstantiator instantiator;
        FreeSpinsPopupIntro popup;
        IFactory<SolidDarkOverlayView> darkOverlayFactory;
        SolidDarkOverlayView darkOverlay;

        [Inject]
        public void Init(IFreeSpinsAwardedPM awardedPM, IInstantiator instantiator, IFactory<SolidDarkOverlayView> darkOverlayFactory)
        {
            this.awardedPM = awardedPM;
            this.awardedPM.ShowRequested += OnShowRequested;
            this.instantiator = instantiator;
            this.darkOverlayFactory = darkOverlayFactory;
        }

        public void OnShowRequested(int freespins, int multiplier)
        {
            // Only the latest popup and overlay are kept in fields. A second request before
            // completion replaces the references that OnAnimationCompleted later uses.
            popup = instantiator.InstantiatePrefab(freeSpinsPopupIntro).GetComponent<FreeSpinsPopupIntro>();
            popup.AnimationCompleted += OnAnimationCompleted;

            darkOverlay = darkOverlayFactory.Create();
            darkOverlay.FadeIn(fadeInTime);

            popup.PlayAnimation(freespins, multiplier, popupTime);
        }

        public void OnAnimationCompleted()
        {
            // Cleanup runs before NotifyCompleted, so the popup object is already destroyed when
            // Completed listeners run.
            darkOverlay.FadeOut(fadeOutTime);
            Destroy(popup.gameObject);
            awardedPM.NotifyCompleted();
        }
    }
}
