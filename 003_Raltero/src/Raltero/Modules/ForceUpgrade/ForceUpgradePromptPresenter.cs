/*
 * Presenter for the force-upgrade popup. Registering the view begins the force-upgrade user flow
 * in the crash-analytics log, and the open-store click ends that flow and opens the store page.
 */
using Frame.Logger;
using UnityEngine;

namespace Raltero.Modules.ForceUpgrade
{
    public class ForceUpgradePromptPresenter : Presenter<ForceUpgradePromptView>
    {
        private const string StoreUrl = "market://details?id=com.example.slotsapp";

        public override void RegisterView(ForceUpgradePromptView view)
        {
            base.RegisterView(view);

            view.OpenStoreClicked += OnOpenStoreClicked;

            RalteroLog.BeginUserFlow(ForceUpgradeCrashAnalyticsFlow.ForceUpgrade);
        }

        private void OnOpenStoreClicked()
        {
            // The flow is ended before leaving the app, so the log records the completed flow.
            RalteroLog.EndUserFlow(ForceUpgradeCrashAnalyticsFlow.ForceUpgrade);

            Application.OpenURL(StoreUrl);
        }
    }
}
