/*
 * Component added to an instantiated coin-spawn prefab, with a nested factory that builds it
 * through Zenject. Create instantiates the prefab, adds this component, and fills in the VO and
 * the Elements found on the prefab's root.
 */
using Raltero.Slots.GameFeatures.RevealingScatter;
using Raltero.Slots.VisualComponents.DarkReelsOverlay;
using UnityEngine;
using Zenject;

namespace Diamond
{
    public class DiamondCoinSpawnView : MonoBehaviour
    {
        public RevealingScatterVisualElements Elements;
        public RevealingScatterVO revealingScatterVO { private get; set; }

        [Inject]
        public void Initialize()
        {
        }

        #region Factory

        public class Factory : IFactory<DiamondCoinSpawnView>
        {
            public GameObject prefab;
            private RevealingScatterVO revealingScatterVO;

            /// <summary>
            /// Filled by Zenject field injection, so Create works only on a factory that the
            /// container has injected.
            /// </summary>
            [Inject]
            IInstantiator instantiator;
            

            public Factory(GameObject prefab, RevealingScatterVO revealingScatterVO)
            {
                this.prefab = prefab;
                this.revealingScatterVO = revealingScatterVO;
            }

            public DiamondCoinSpawnView Create()
            {
                var go = instantiator.InstantiatePrefab(prefab);
                // Adds a new component rather than fetching one already on the prefab.
                var containerView = instantiator.InstantiateComponent<DiamondCoinSpawnView>(go);
                containerView.revealingScatterVO = revealingScatterVO;
                containerView.Elements = go.GetComponent<RevealingScatterVisualElements>();

                return containerView;
            }
        }

        #endregion
    }
}
