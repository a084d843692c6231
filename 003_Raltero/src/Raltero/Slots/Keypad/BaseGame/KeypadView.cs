/*
 * Applies keypad events to the scene. Hide and show turn this whole GameObject off and on. Disable
 * and enable switch the GraphicRaycaster, so the keypad stays visible but stops taking pointer
 * input. The stop button events are not subscribed here.
 */
using UnityEngine;
using Zenject;
using UnityEngine.UI;

namespace Raltero.Slots.Keypad.BaseGame
{
    public class KeypadView : MonoBehaviour
    {
        #region PRIVATE FIELDS
        [SerializeField]
        private GraphicRaycaster graphicRayCaster;

        #endregion

        [Inject]
        public void Init(IKeypadPM keypadPM)
        {
            keypadPM.HideRequested += OnHideRequested;
            keypadPM.ShowRequested += OnShowRequested;
            keypadPM.DisableRequested += OnDisableRequested;
            keypadPM.EnableRequested += OnEnableRequested;
            // A raycaster assigned in the inspector takes priority; otherwise one on this
            // GameObject is used. If neither exists, the disable and enable handlers do nothing.
            if (graphicRayCaster == null)
            {
                graphicRayCaster = GetComponent<GraphicRaycaster>();
            }
        }
        #region IEnableDisablePM
        public void OnHideRequested()
        {
            gameObject.SetActive(false);
        }

        public void OnShowRequested()
        {
            gameObject.SetActive(true);
        }

        public void OnDisableRequested()
        {
            if (graphicRayCaster != null)
            {
                graphicRayCaster.enabled = false;
            }
        }

        public void OnEnableRequested()
        {
            if (graphicRayCaster != null)
            {
                graphicRayCaster.enabled = true;
            }
        }
        #endregion IEnableDisablePM
    }
}
