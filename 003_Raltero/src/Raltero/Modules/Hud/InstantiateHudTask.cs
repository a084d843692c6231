/*
 * Timed task that loads two HUD elements, the top bar prefab and the winners rush widget, and
 * completes once both load callbacks have arrived. _elementsInstantiated counts arrivals. A later
 * Execute call with a nonzero count completes straight away instead of loading again.
 */
using Frame.AssetLoading;
using Frame.Logger;
using Frame.Orchestration;
using Frame.ScreenManagement;
using Raltero.Modules.WinnersRush;
using UnityEngine;

namespace Raltero.Modules.Hud
{
    public class InstantiateHudTask : TimedAbstractTask, IAbortable
    {
        /// <summary>
        /// Must match the number of loads started in Execute, because completion waits for exactly
        /// this many callbacks.
        /// </summary>
        private const int NumElements = 2;
        private readonly IAssetLoadingService _assetsService;
        private readonly IScreenManager _screenManager;
        private int _elementsInstantiated;

        private readonly IWinnersRushService _winnersRushService;

        public InstantiateHudTask(
            IAssetLoadingService assetsService,
            IScreenManager screenManager,
            IWinnersRushService winnersRushService
            )
        {
            _assetsService = assetsService;
            _screenManager = screenManager;
            _winnersRushService = winnersRushService;
        }

        public override void Execute()
        {
            base.Execute();
            RalteroLog.LeaveBreadcrumbTrail("Execute");
            // Only a zero count starts loading; e.g. with one arrival already counted, Execute
            // completes without waiting for the other element.
            if (_elementsInstantiated == 0)
            {
                InstantiateTopBar((topBar) => {
                    // The top bar is given the world camera before it counts toward completion.
                    _screenManager.AssignWorldCamera(topBar, false);
                    OnHudElementInstantiated();
                });
                InstantiateWinnersRushWidget(OnHudElementInstantiated);
            }
            else
            {
                Complete();
            }
        }

        private void InstantiateTopBar(System.Action<GameObject> callback)
        {
            _assetsService.InstantiatePrefab("Canvas_UI_TopBar", callback: callback);
        }

        private void InstantiateWinnersRushWidget(System.Action callback)
        {
            // The widget is built for the screen orientation current at this moment.
            _winnersRushService.CreateNewWidget(Screen.orientation, callback);
        }

        private void OnHudElementInstantiated()
        {
            _elementsInstantiated++;
            // e.g. the first callback makes the count 1 and returns; the second makes it 2 and
            // completes.
            if (_elementsInstantiated < NumElements)
            {
                return;
            }

            Complete();
        }

        /// <summary>
        /// Abort completes the task even while loads are still pending.
        /// </summary>
        public void Abort()
        {
            Complete();
        }
    }
}
