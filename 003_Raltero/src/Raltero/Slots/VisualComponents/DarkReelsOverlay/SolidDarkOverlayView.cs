/*
 * Fades the overlay material's alpha with a FloatTween that Update drives through the tick
 * delegate. FadeIn starts at 0 and rises to the alpha read in Awake. FadeOut falls from that alpha
 * to 0 and destroys the object when it ends. The nested Factory instantiates the injected prefab
 * and adds this component to it.
 */
using System;
using Between.Unity;
using Zenject;

namespace Raltero.Slots.VisualComponents.DarkReelsOverlay
{
    using UnityEngine;

    public class SolidDarkOverlayView : MonoBehaviour
    {
        /// <summary>
        /// No-op by default, so Update does nothing until a fade starts. A new fade replaces it, so
        /// the previous tween is no longer advanced.
        /// </summary>
        private Action<float> tick = (float obj) => { };
        private float originalAlpha;
        private Material material;

        public void Update()
        {
            tick(Time.deltaTime);
        }

        public void Awake()
        {
            this.originalAlpha = this.gameObject.GetComponent<MeshRenderer>().material.color.a;
            // Renderer.material gives this renderer its own material instance, so fades do not
            // change other objects sharing the prefab's material.
            this.material = this.gameObject.GetComponent<MeshRenderer>().material;
        }

        void ModifyAlpha(float value)
        {
            var color = material.color;
            color.a = value;
            material.color = color;
        }

        public void FadeOut(float time)
        {
            var tween = new FloatTween(originalAlpha, 0, time);
            tween.Completed += OnFadeOutComplete;
            tween.ValueUpdated += ModifyAlpha;
            tween.Start();
            tick = tween.Update;
        }

        public void FadeIn(float time)
        {
            ModifyAlpha(0.0f);
            var tween = new FloatTween(0, originalAlpha, time);
            tween.Completed += OnFadeInComplete;
            tween.ValueUpdated += ModifyAlpha;
            tween.Start();
            tick = tween.Update;
        }

        public void OnFadeInComplete(float obj)
        {
            tick = (float f) => { };
        }

        public void OnFadeOutComplete(float obj)
        {
            tick = (float f) => { };
            Destroy(gameObject);
        }

        public void Destroy()
        {
            Destroy(gameObject);
        }

        public class Factory : IFactory<SolidDarkOverlayView>
        {
            private GameObject SolidDarkOverlayPrefab;
            private IInstantiator instantiator;

            [Inject]
            public void Initialize(IInstantiator instantiator)
            {
                this.instantiator = instantiator;
            }
            public Factory(GameObject solidDarkOverlayPrefab)
            {
                SolidDarkOverlayPrefab = solidDarkOverlayPrefab;
            }

            public SolidDarkOverlayView Create()
            {
                // InstantiateComponent adds a new SolidDarkOverlayView to the instantiated prefab
                // and injects it.
                return instantiator.InstantiateComponent<SolidDarkOverlayView>(instantiator.InstantiatePrefab(SolidDarkOverlayPrefab));
            }
        }
    }
}
