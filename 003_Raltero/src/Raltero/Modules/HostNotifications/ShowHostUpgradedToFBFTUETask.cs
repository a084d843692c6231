/*
 * Orchestration task that shows the "upgraded to facebook" host notification, but only when the
 * user has Facebook and the "fbUpgrade" FTUE is not yet complete; otherwise it completes at once.
 * It first instantiates a coins VFX prefab and then shows the notification. The notification calls
 * NextPage as pages change and CleanNotification when it closes. Page 0 plays the coins effect,
 * and closing the notification destroys the effect and completes the task.
 */
using Frame.AssetLoading;
using Frame.Balance;
using Frame.Orchestration;
using Frame.ScreenManagement;
using Raltero.Modules.FX;
using Raltero.Modules.GrandUsers;
using Raltero.Modules.HostNotifications;
using UnityEngine;
using Zenject;

namespace RALTERO.Modules.HostNotifications
{
    public class ShowHostUpgradedToFBFTUETask : TimedAbstractTask
    {
        [Inject] private IHostNotificationsService _notificationsService;
        [Inject] private IGrandUser _user;
        [Inject] private IBalanceService _balanceService;
        [Inject] private IVFXService _vFXService;
        [Inject] private IAssetLoadingService _assetLoadingService;
        [Inject] private IScreenModel _screenModel;

        private const string UpgradedFTUENotifName = "upgraded_to_facebook";

        private string _coinsVFX;
        private IVFX _fxInstance;

        /// <summary>
        /// The coins VFX prefab name, instantiated by StartFTUE.
        /// </summary>
        public ShowHostUpgradedToFBFTUETask(string coinsVFXName)
        {
            _coinsVFX = coinsVFXName;
        }

        public override void Execute()
        {
            base.Execute();
            if (!_user.IsFTUEComplete("fbUpgrade") && _user.HasFacebook)
            {
                StartFTUE();
            }
            else
            {
                Complete();
            }
        }

        private void StartFTUE()
        {
            _assetLoadingService.InstantiatePrefab(_coinsVFX, obj =>
            {
                // Left null if the prefab has no IVFX component. CleanNotification checks for null
                // before destroying it.
                _fxInstance = obj.GetComponent<IVFX>();
                _notificationsService.ShowNotification(UpgradedFTUENotifName, HostNotificationType.FTUE, "fbUpgrade", CleanNotification, NextPage, true, true, false);
            }, null);
        }

        private void CleanNotification()
        {
            _user.CompleteFTUE("dashboardFirst");
            if (_fxInstance != null)
            {
                _assetLoadingService.DestroyInstance(_fxInstance.GameObject);
            }
            Complete();
        }

        private void NextPage(int page)
        {
            // Only page index 0 fires the coin effect and marks "fbUpgrade" complete.
            if (page == 0)
            {
                // Screen positions at a depth of 120 units from the render camera. The start point
                // is bottom centre (half the width, a tenth of the height); the end point is
                // beyond the top-right corner at 1.1 times the width and height. For example, on a
                // 1080x1920 screen the effect flies from (540, 192) to (1188, 2112), taking 1.5
                // seconds.
                Vector3 from = _screenModel.RenderCamera.ScreenToWorldPoint(new Vector3(Screen.width * 0.5f, Screen.height * 0.1f, 120f));
                Vector3 to = _screenModel.RenderCamera.ScreenToWorldPoint(new Vector3(Screen.width * 1.1f, Screen.height * 1.1f, 120f));
                _fxInstance.Play(from, to, 1.5f);
                _user.CompleteFTUE("fbUpgrade");
            }
        }
    }
}
