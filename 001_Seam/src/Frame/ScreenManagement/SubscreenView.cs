/*
 * A MonoBehaviour view for one sub-screen, driven by SubScreenSelector through ISubscreen. Zenject
 * calls Init, which gives every child Canvas, including inactive ones, a world camera from the
 * screen manager. Show activates the object, and Hide destroys, deactivates or leaves it according
 * to CloseBehaviour. Its navigation methods forward to the presenter set by the selector and do
 * nothing before one is set or after destruction.
 */
using Frame.ScreenManagement;
using UnityEngine;
using Zenject;

namespace Frame.ScreenManagement
{
    public class SubscreenView : MonoBehaviour, ISubscreen
    {
        public enum CloseStrategy
        {
            Destroy,
            Disable,
            DoNothing 
        }

        public CloseStrategy CloseBehaviour;
        private ISubScreenSelector _presenter;

        [Inject]
        public void Init(IScreenManager screenManager)
        {
            // Passing true also collects canvases under inactive children, so hidden parts get a
            // camera before they are first shown.
            var canvas = GetComponentsInChildren<Canvas>(true);
            foreach (Canvas can in canvas)
            {
                screenManager.AssignWorldCamera(can.gameObject, false);
            }
        }

        public void SetPresenter(ISubScreenSelector presenter) 
        {
	        _presenter = presenter;
        }

        public void Show() 
        {
	        gameObject.SetActive(true);
        }

        public void Hide() 
        {
            switch (CloseBehaviour)
            {
            	case CloseStrategy.Destroy:
                    // After this the selector sees no instance and instantiates the asset again on
                    // the next selection.
                    Destroy(gameObject);
                    break;
                case CloseStrategy.Disable:
                    gameObject.SetActive(false);
                    break;
                case CloseStrategy.DoNothing:
                    break;
            }
        }

        /// <summary>
        /// The null-conditional call means clicks before SetPresenter, or after OnDestroy, are
        /// ignored.
        /// </summary>
        public void SelectScreen(string id) => _presenter?.SelectScreen(id);

        public void SelectPreviousSubscreen() => _presenter?.SelectPreviousSubscreen();

        private void OnDestroy() => _presenter = null;
    }
}
