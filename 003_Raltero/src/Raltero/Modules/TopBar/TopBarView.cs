/*
 * Top bar that forwards the HUD controller's show and hide requests to every dynamic item. On a
 * screen change it activates only the items listed for that screen in a serialized table.
 * Subscriptions follow OnEnable and OnDisable, so a disabled bar misses screen changes until it is
 * enabled again.
 */
using System;
using System.Linq;
using Frame.Logger;
using Raltero.Modules.Hud;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.TopBar
{
    public class TopBarView : MonoBehaviour
    {
        [SerializeField] private TopBarItem[] dynamicItems;
        [SerializeField] private ActiveItems[] activeDynamicItems;

        private IHudController _hudController;
        private string _currentScreen;

        [Inject]
        private void Init(IHudController hudController)
        {
            _hudController = hudController;
        }

        private void OnEnable()
        {
            _hudController.ShowRequested += Show;
            _hudController.HideRequested += Hide;
            _hudController.ScreenChanged += SetScreen;
        }

        private void OnDisable()
        {
            _hudController.ShowRequested -= Show;
            _hudController.HideRequested -= Hide;
            _hudController.ScreenChanged -= SetScreen;
        }

        public void Show()
        {
            foreach (var dynamicItem in dynamicItems)
            {
                dynamicItem.Show();
            }
        }

        public void Hide()
        {
            foreach (var dynamicItem in dynamicItems)
            {
                dynamicItem.Hide();
            }
        }

        private void UpdateActiveObjects()
        {
            // The first row whose ScreenName equals the current screen wins; with no row, an error
            // is logged and the items keep their current active flags.
            var activeObjects = activeDynamicItems.ToList().Find(t => t.ScreenName == _currentScreen);
            if (activeObjects == null)
            {
                RalteroLog.LogError($"Unable to find topbar objects for screen {_currentScreen}");
                return;
            }

            foreach (var item in dynamicItems)
            {
                // Each dynamic item not listed for the screen is deactivated; Contains compares
                // the item references.
                item.SetActive(activeObjects.Items.Contains(item));
            }
        }

        public void SetScreen(string id, string lobbyButtonText)
        {
            _currentScreen = id;
            UpdateActiveObjects();
        }
        
        /// <summary>
        /// Overload without label text, forwarding an empty string.
        /// </summary>
        public void SetScreen(string id)
        {
            SetScreen(id, string.Empty);
        }
    }

    /// <summary>
    /// One serializable row of the screen table: a screen name and the items active on it, exposed
    /// as ITopBarItem.
    /// </summary>
    [Serializable]
    public class ActiveItems
    {
        [SerializeField]
        private string screenName;
        public string ScreenName => screenName;
        [SerializeField]
        private TopBarItem[] items;
        public ITopBarItem[] Items => items;
    }
}
