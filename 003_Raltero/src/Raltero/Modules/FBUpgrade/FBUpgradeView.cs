/*
 * Registers itself with its injected presenter and forwards a UI button click as ButtonClicked.
 * When the GameObject is destroyed, it disposes the presenter, which is where the presenter
 * unsubscribes from this view.
 */
using System;
using Frame.Authentication;
using Frame.FeatureConfig;
using UnityEngine;
using Zenject;
using UniRx;

namespace Raltero.Modules.FBUpgrade
{
    public class FBUpgradeView : MonoBehaviour
    {
        public event Action ButtonClicked;

        Presenter<FBUpgradeView> _presenter;

        [Inject]
        private void Init(Presenter<FBUpgradeView> presenter, IUserModel userModel)
        {
            presenter.RegisterView(this);
            _presenter = presenter;
        }

        public void OnButtonClicked()
        {
            ButtonClicked?.Invoke();
        }

        private void OnDestroy()
        {
            _presenter.Dispose();
        }
    }
}
