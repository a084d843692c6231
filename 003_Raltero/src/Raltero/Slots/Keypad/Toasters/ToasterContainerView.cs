/*
 * Switches four toaster objects, a normal left and right pair and a free-spins left and right
 * pair, in response to events from the injected toasters presenter. Each handler sets all four
 * active states outright, so the visible set depends only on the most recent event, not on earlier
 * ones.
 */
using Raltero.Slots.Keypad.Toasters;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Keypad.Toasters
{
    public class ToasterContainerView : MonoBehaviour
    {
        /// <summary>
        /// All four must be assigned in the Inspector, since every handler touches each of them.
        /// </summary>
        [SerializeField] private GameObject leftToaster;
        [SerializeField] private GameObject rightToaster;
        [SerializeField] private GameObject freeSpinsLeftToaster;
        [SerializeField] private GameObject freeSpinsRightToaster;
        
        private IToastersPM _toastersPM;

        [Inject]
        public void Init(IToastersPM toastersPm)
        {
            _toastersPM = toastersPm;

            _toastersPM.OnShowFreeSpinsToasters += OnShowFreespinsToasters;
            _toastersPM.OnShowNormalToasters += OnShowNormalToasters;
            _toastersPM.OnHideToasters += OnHideToasters;
            _toastersPM.OnShowToasters += OnShowToasters;
        }

        /// <summary>
        /// Shows both pairs at once, unlike the normal and free-spins handlers, which each hide the
        /// other pair.
        /// </summary>
        private void OnShowToasters()
        {
            leftToaster.SetActive(true);
            rightToaster.SetActive(true);
            freeSpinsLeftToaster.SetActive(true);
            freeSpinsRightToaster.SetActive(true);
        }

        private void OnHideToasters()
        {
            leftToaster.SetActive(false);
            rightToaster.SetActive(false);
            freeSpinsLeftToaster.SetActive(false);
            freeSpinsRightToaster.SetActive(false);
        }

        private void OnShowFreespinsToasters()
        {
            leftToaster.SetActive(false);
            rightToaster.SetActive(false);
            freeSpinsLeftToaster.SetActive(true);
            freeSpinsRightToaster.SetActive(true);
        }

        private void OnShowNormalToasters()
        {
            leftToaster.SetActive(true);
            rightToaster.SetActive(true);
            freeSpinsLeftToaster.SetActive(false);
            freeSpinsRightToaster.SetActive(false);
        }
    }
}
