/*
 * Task that shows the first-dashboard host FTUE pages and then loads a game. Execute collects the
 * pages whose FTUE flags are still open, and with none it completes at once. Otherwise a coins VFX
 * prefab loads while the notification shows, and NextPage marks reward FTUEs done and plays the
 * VFX. Closing the notification marks dashboardFirst done, destroys the VFX, animates the
 * dashboard camera, closes the iris and hides the HUD. It then completes the task after _loadDelay
 * and loads _gameToLoad.
 */
using System.Collections;
using System.Collections.Generic;
using Frame.AssetLoading;
using Frame.Balance;
using Frame.Orchestration;
using Frame.ScreenManagement;
using Frame.Utils;
using Raltero.Modules.FX;
using Raltero.Modules.Games;
using Raltero.Modules.GrandUsers;
using Raltero.Modules.HostNotifications;
using Raltero.Modules.Hud;
using Raltero.Modules.UI.Iris;
using UnityEngine;
using Zenject;

namespace RALTERO.Modules.HostNotifications
{
    public class ShowHostFirstDashboardFTUETask : TimedAbstractTask
    {
        [Inject] private IHostNotificationsService _notificationsService;
        [Inject] private IGrandUser _user;
        [Inject] private IBalanceService _balanceService;
        [Inject] private IVFXService _vFXService;
        [Inject] private IAssetLoadingService _assetLoadingService;
        [Inject] private IScreenModel _screenModel;
        [Inject] private IUIIrisService _irisService;
        [Inject] private IHudController _hudController;
        [Inject] private IGameActivationService _gameActivationService;
        [Inject] CoroutineProxy _coroutineProxy;

        private const string GoToSlots = "GoToSlots";
        private const string DashboardFirst = "dashboard_first";
        private const string DashboardFirstDond = "dashboard_first_DOND";
        private const string UpgradedToFBFTUE = "upgraded_to_facebook";

        private DashboardStateControl _dashboardControl;

        private string _gameToLoad;
        private float _loadDelay;
        private string _coinsVFX;
        private IVFX _fxInstance;
        private bool _showTokensFTUE;
        private bool _showFBFTUE;
        private bool _showDondFTUE;

        public ShowHostFirstDashboardFTUETask(string coinsVFXName, string gameToLoad, float loadGameDelay)
        {
            _coinsVFX = coinsVFXName;
            _gameToLoad = gameToLoad;
            _loadDelay = loadGameDelay;
        }

        public override void Execute()
        {
            base.Execute();

            // Pages follow insertion order: the tokens page, then the Facebook upgrade page, then
            // the DOND page.
            var ftues = new List<string>();

            if (!_user.IsFTUEComplete("newUserTokensReward"))
            {
                _showTokensFTUE = true;
                ftues.Add(DashboardFirst);
            }

            // The Facebook page needs an open fbUpgrade flag, HasFacebook true and an open
            // dashboardFirst flag. Once CleanNotification completes dashboardFirst, neither this
            // page nor the DOND page is offered again.
            if (!_user.IsFTUEComplete("fbUpgrade") && _user.HasFacebook && !_user.IsFTUEComplete("dashboardFirst"))
            {
                _showFBFTUE = true;
                ftues.Add(UpgradedToFBFTUE);
            }

            if(!_user.IsFTUEComplete("dashboardFirst"))
            {
                _showDondFTUE = true;
                ftues.Add(DashboardFirstDond);
            }

            if (ftues.Count == 0)
            {
                Complete();
                return;
            }

            StartFTUE(ftues);
        }

        private void StartFTUE(List<string> ftues)
        {
            // The VFX loads asynchronously; until the callback runs _fxInstance stays null and
            // TriggerCoinsFX plays no effect.
            _assetLoadingService.InstantiatePrefab(_coinsVFX, (obj) =>
            {
                _fxInstance = obj.GetComponent<IVFX>();
            });

            // The third argument is the page names joined by commas, for example
            // dashboard_first,dashboard_first_DOND.
            _notificationsService.ShowNotification(ftues, HostNotificationType.FTUE, string.Join(",", ftues),
                () => CleanNotification(),
                (page) => NextPage(page), true, true, false);
        }

        private void CleanNotification()
        {
            _user.CompleteFTUE("dashboardFirst");

            if (_fxInstance != null)
            {
                _assetLoadingService.DestroyInstance(_fxInstance.GameObject);
            }
            
            GoToGame();
        }

        private void NextPage(int page)
        {
            // The page number, together with which pages were queued, picks the reward. Page 2
            // completes newUserTokensReward whenever the tokens page was queued. Page 3 completes
            // fbUpgrade when both the tokens and Facebook pages were queued. Page 1 completes
            // fbUpgrade when the Facebook page led the list.
            switch (page)
            {
                case 1:
                    if (!_showTokensFTUE && _showFBFTUE)
                    {
                        TriggerCoinsFX();
                        _user.CompleteFTUE("fbUpgrade");
                    }
                    break;

                case 2:
                    if (_showTokensFTUE)
                    {
                        TriggerCoinsFX();
                        _user.CompleteFTUE("newUserTokensReward");
                    }

                    break;

                case 3:
                    if (_showTokensFTUE && _showFBFTUE)
                    {
                        TriggerCoinsFX();
                        _user.CompleteFTUE("fbUpgrade");
                    }

                    break;
            }
        }

        private void TriggerCoinsFX()
        {
            // Both points sit 120 units in front of the render camera. The start is at half width
            // and a tenth of the height, and the end lies beyond the top-right corner at 110
            // percent of each. On 1920x1080 that is screen (960, 108) to (2112, 1188).
            var posFrom = _screenModel.RenderCamera.ScreenToWorldPoint(new Vector3(Screen.width * .5f, Screen.height * 0.1f, 120));
            var posTo = _screenModel.RenderCamera.ScreenToWorldPoint(new Vector3(Screen.width * 1.1f, Screen.height * 1.1f, 120));
            
            if (_fxInstance != null)
            {
                _fxInstance.Play(posFrom, posTo, 1.5f);
            }
        }

        private void GoToGame()
        {
            _dashboardControl = Object.FindObjectOfType<DashboardStateControl>();
            // Without a DashboardStateControl in the scene the camera move is skipped, but the
            // iris close, HUD hide and game load still go ahead.
            if(_dashboardControl != null)
            {
                _dashboardControl.AnimateCamera(GoToSlots);
            }
            
            _irisService.Close(.7f);
            _hudController.Hide();
            _coroutineProxy.StartCoroutine(LoadGameCoroutine());
        }

        private IEnumerator LoadGameCoroutine()
        {
            yield return new WaitForSeconds(_loadDelay);

            // After the delay given to the constructor, the task completes first and only then
            // requests the game load.
            Complete();
            _gameActivationService.LoadGame(_gameToLoad, "ftue");
        }
    }
}
