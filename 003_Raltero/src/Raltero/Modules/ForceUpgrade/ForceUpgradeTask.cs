/*
 * Startup task that compares the app version from the device info service with a minimum version
 * read from feature config under "minVersion", defaulting to 3.0.0. When the app is older, it
 * shows a store-link dialog, and that branch does not call Complete, so the task stays open. When
 * the app is current, it completes at once. A lookup or parse failure is logged as a handled
 * ForceUpgradeVersionException and the injected abortable is told to abort. isOutdated then stays
 * false, so the task also completes.
 */
using Frame.Device;
using Frame.FeatureConfig;
using Frame.Logger;
using Frame.Orchestration;
using Frame.ScreenManagement;
using System;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.ForceUpgrade
{
    public class ForceUpgradeTask : TimedAbstractTask, IAbortable
    {
        [Inject]
        private IPopupService _popupService;
        [Inject]
        private IDeviceInfoService _deviceInfoService;
        [Inject]
        private IFeatureConfigModel _featureConfig;   
        private IAbortable _abortOnFailure;
        private const String DefaultMinVersion = "3.0.0";
        private const String MinVersionFeatureConfig = "minVersion";
        private const string storeLink = "market://details?id=com.example.slotsapp";

        public ForceUpgradeTask(IAbortable abortOnFailure)
        {
            _abortOnFailure = abortOnFailure;
        }

        public override void Execute()
        {
            // Preset so the catch block has a value to report even if the lookup never ran.
            string mininumVersion = DefaultMinVersion;
            bool isOutdated = false;
            try
            {
                base.Execute();

                RalteroLog.LeaveBreadcrumbTrail();
                // A null result from the lookup falls back to DefaultMinVersion on the next line.
                _featureConfig.TryGetConfigValueAsString(MinVersionFeatureConfig, out mininumVersion);
                Version minimumVersionNumber = new Version(mininumVersion ?? DefaultMinVersion);
                Version currentVersion = new Version(_deviceInfoService.GetDeviceInfo().AppVersion);
                // System.Version compares component by component, so app 3.1.5 against minimum 3.2
                // is outdated, and 3.10.0 counts as newer than 3.9.0, unlike a string comparison.
                isOutdated = currentVersion < minimumVersionNumber;
            }
            catch (Exception)
            {
                // The message reports the minimum version string as read, even when the app
                // version was the value that failed to parse.
                RalteroLog.LogHandledException(new ForceUpgradeVersionException(mininumVersion));
                _abortOnFailure.Abort();
            }
            if (isOutdated)
            {
                _popupService.ShowMessageDialog("New Version!",
                                                "A new version of RALTERO WelveTro is available. Click OK to download it!",
                                                "OK",
                                                null,
                                                null,
                                                false,
                                                false,
                                                true,
                                                () =>
                                                {
                                                    // OK only opens the store page; the task is left
                                                    // uncompleted, keeping the user at the prompt.
                                                    Application.OpenURL(storeLink);
                                                },
                                                false);
            }
            else
            {
               Complete();
            }
        }

        public void Abort()
        {
            // Aborting just completes the task, letting the sequence continue.
            Complete();
        }
    }
}
