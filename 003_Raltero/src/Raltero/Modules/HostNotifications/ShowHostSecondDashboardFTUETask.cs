/*
 * Runs as an orchestration task for the second dashboard tutorial; if the "dashboardSecond" FTUE
 * is already complete, it completes immediately. Otherwise it turns off the accelerometer camera
 * rotation and instantiates the sublobby tutorial prefab. Half a second after that, it shows a
 * host notification whose callback reveals the lobbies. When the tutorial controller reports that
 * the reveal has finished, the task restores the camera, destroys the prefab, marks the FTUE
 * complete, queues a pending champagne notification and completes.
 */
using System.Collections;
using Frame.AssetLoading;
using Frame.Orchestration;
using Frame.Utils;
using Raltero.Modules.GrandUsers;
using Raltero.Modules.HostNotifications;
using Raltero.Modules.HostService;
using UnityEngine;
using Zenject;

namespace RALTERO.Modules.HostNotifications
{
    public class ShowHostSecondDashboardFTUETask : TimedAbstractTask
    {
        [Inject] private IHostNotificationsService _notificationsService;
        [Inject] private IHostService _hostService;
        [Inject] private IGrandUser _user;
        [Inject] private IAssetLoadingService _assetLoadingService;
        [Inject] private CoroutineProxy _coroutineProxy;

        /// <summary>
        /// The prefab name passed in through constructor injection and used by StartFTUE.
        /// </summary>
        private string _sublobbyTutorialPrefabName;

        private const string DashboardSecond = "dashboard_second";
        private const string MoreHeather = "cond_MoreHeatherFTUE";

        private GameObject _tutorialObject;
        private AcelerometerCameraRotation _cameraRotation;
        private FTUESublobbiesTutorialController _ftueController;

        [Inject]
        public ShowHostSecondDashboardFTUETask(string sublobbyTutorialPrefab)
        {
            _sublobbyTutorialPrefabName = sublobbyTutorialPrefab;
        }

        public override void Execute()
        {
            base.Execute();
            if (!_user.IsFTUEComplete("dashboardSecond"))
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
            // Expects an AcelerometerCameraRotation in the scene. Rotation stays off until
            // EndSublobbyTutorial turns it back on.
            _cameraRotation = Object.FindObjectOfType<AcelerometerCameraRotation>();
            _cameraRotation.enabled = false;

            _assetLoadingService.InstantiatePrefab(_sublobbyTutorialPrefabName, go =>
            {
                _tutorialObject = go;
                _ftueController = go.GetComponent<FTUESublobbiesTutorialController>();
                // Subscribing to OnRevealCompleted is the only way this task reaches Complete on
                // the tutorial path.
                _ftueController.OnRevealCompleted += EndSublobbyTutorial;
                // CoroutineProxy runs the wait, because this task is not a MonoBehaviour and
                // cannot start coroutines itself.
                _coroutineProxy.StartCoroutine(ShowNotification());
            }, null);
        }

        private IEnumerator ShowNotification()
        {
            yield return new WaitForSeconds(0.5f);

            // Reveal is passed as the notification callback, so the lobby reveal starts from there
            // rather than right away.
            _notificationsService.ShowNotification(DashboardSecond, HostNotificationType.FTUE, "dashboardSecond", Reveal, true, true);
        }

        private void Reveal()
        {
            _ftueController.RevealLobbies();
        }

        private void EndSublobbyTutorial()
        {
            // Unsubscribes before the instance is destroyed, so the handler is not left attached
            // to the destroyed controller.
            _ftueController.OnRevealCompleted -= EndSublobbyTutorial;
            _cameraRotation.enabled = true;
            _assetLoadingService.DestroyInstance(_tutorialObject);

            _user.CompleteFTUE("dashboardSecond");

            // Queued as pending rather than shown now. Its callback triggers the champagne and
            // records the "champagne" FTUE.
            _notificationsService.AddPendingNotification(MoreHeather, HostNotificationType.FTUE, "champagne",() => 
            {
                _hostService.TriggerChampagne();
                _user.CompleteFTUE("champagne");
            });
            
            Complete();
        }
    }
}
