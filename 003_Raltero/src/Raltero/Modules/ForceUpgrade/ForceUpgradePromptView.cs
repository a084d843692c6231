/*
 * Popup view that raises OpenStoreClicked when its store button is pressed. It wires the button
 * before registering with the injected presenter, so the presenter's subscription receives the
 * event.
 */
using System;
using Frame.ScreenManagement;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Modules.ForceUpgrade
{
    public class ForceUpgradePromptView : PopupScreenView
    {
        [SerializeField]
        private Button _openStoreButton;

        public event Action OpenStoreClicked;

        [Inject]
        private void Init(Presenter<ForceUpgradePromptView> presenter)
        {
            _openStoreButton?.onClick.AddListener(() => OpenStoreClicked?.Invoke());

            presenter.RegisterView(this);
        }
    }
}
