/*
 * Runs a one-off tutorial inside the game whose id equals gameIdToShow, for as long as the user's
 * "dondEnter" FTUE is not complete. Zenject calls Init, which subscribes to the game-entered and
 * game-idle signals and to the HUD's back-to-lobby event; OnDestroy removes all three. When the
 * game is entered, the HUD switches to the GAME_FTUE screen after a delay. On idle, an arrow
 * prefab is placed over the spin button and a host notification is shown. Closing the notification
 * restores the GAME screen, marks the FTUE complete and destroys the arrow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Frame.AssetLoading;
using Frame.Balance;
using Frame.Orchestration;
using Frame.ScreenManagement;
using Raltero.Modules.Games;
using Raltero.Modules.GrandUsers;
using Raltero.Modules.Host.FTUE;
using Raltero.Modules.HostNotifications;
using Raltero.Modules.Hud;
using Raltero.Slots.Keypad.BaseGame.SpinButton;
using UnityEngine;
using Zenject;

namespace RALTERO.Modules.HostNotifications
{
    public class HostNotificationInGame : MonoBehaviour
    {
        [SerializeField] private string gameIdToShow;
        [SerializeField] private string arrowId;
        [SerializeField] private float timeToHiddeBackButton;
        
        private IGameActivationModel _gameModel;
        private IHostNotificationsService _notificationsService;
        private IGrandUser _user;
        private SignalBus _signalBus;
        private IAssetLoadingService _assetLoadingService;
        private IScreenModel _screenModel;
        private IHudController _hudController;
        
        private const string DondKey = "dond_enter";
        private const string GameFTUEScreen = "GAME_FTUE";
        private const string GameScreen = "GAME";
        
        /// <summary>
        /// Set by the HUD's back-to-lobby event. Once it is true, OnGameIdle returns before showing
        /// the arrow or the notification.
        /// </summary>
        private bool _backToLobbyRequested;
        /// <summary>
        /// Assigned only in the prefab-loading callback, so it stays null until that callback has
        /// run.
        /// </summary>
        private GameObject _arrowGo;

        /// <summary>
        /// Method injection. Every subscription made here has a matching removal in OnDestroy, so
        /// any subscription added here needs one there too.
        /// </summary>
        [Inject]
        private void Init(IGameActivationModel gameModel, IGrandUser user, IHostNotificationsService notificationsService, SignalBus signalBus, IAssetLoadingService assetLoadingService, IScreenModel screenModel, IHudController hudController)
        {

            _gameModel = gameModel;
            _user = user;
            _signalBus = signalBus;
            _notificationsService = notificationsService;
            _assetLoadingService = assetLoadingService;
            _screenModel = screenModel;
            _hudController = hudController;

            _signalBus.Subscribe<GameIdleSignal>(OnGameIdle);
            _signalBus.Subscribe<GameEnteredSignal>(OnGameStarted);
            
            _hudController.BackToLobbyRequested += BackToLobbyRequested;
        }

        private void OnGameStarted()
        {
            // Uses the same guard as OnGameIdle, so only the configured game reacts, and only
            // before the FTUE is completed.
            if (_gameModel.GameId != gameIdToShow || _user.IsFTUEComplete("dondEnter")) return;

            StartCoroutine(HideBackButton());
        }

        private IEnumerator HideBackButton()
        {
            // timeToHiddeBackButton is in seconds. The coroutine runs on this MonoBehaviour, so
            // destroying the object stops the pending screen switch.
            yield return new WaitForSeconds(timeToHiddeBackButton);
            _hudController.SetScreen(GameFTUEScreen, null);
        }

        private void BackToLobbyRequested()
        {
            _backToLobbyRequested = true;
        }

        private void OnGameIdle()
        {
            if (_backToLobbyRequested) return;
            if (_gameModel.GameId != gameIdToShow || _user.IsFTUEComplete("dondEnter")) return;

            SpinButton spinButton = _gameModel.GameInstance.GetComponentInChildren<SpinButton>(true);
            if (spinButton != null)
            {
                int spinBtnLayer = spinButton.gameObject.layer;

                // Camera.allCameras returns an array, which is copied into a List so that FindLast
                // can be used.
                List<Camera> cameras = new List<Camera>(Camera.allCameras);
                // Picks the last camera whose culling mask contains the spin button's layer. For
                // example, with layer 8, the mask is shifted right by 8 and bit 0 is tested. If no
                // camera matches, the result is null.
                Camera spinBtnCamera = cameras.FindLast(cam => ((cam.cullingMask >> spinBtnLayer) & 1) != 0);
                // The spin button's position is converted into viewport space of the camera that
                // draws it, then back into world space through the render camera. This makes the
                // arrow appear over the button on screen even though two different cameras are
                // involved. The viewport z value is carried over as the depth.
                Vector3 spinBtnPosOnViewport = spinBtnCamera.WorldToViewportPoint(spinButton.transform.position);
                Camera camera = _screenModel.RenderCamera;
                var fxPosition = camera.ViewportToWorldPoint(new Vector3(spinBtnPosOnViewport.x, spinBtnPosOnViewport.y, spinBtnPosOnViewport.z));

                // The prefab arrives in a callback. fxPosition is captured from this idle pass and
                // applied once the instance exists.
                _assetLoadingService.InstantiatePrefab(arrowId, null, obj =>
                {
                    _arrowGo = obj;
                    _arrowGo.transform.position = fxPosition;
                });
            }

            // The close callback undoes the tutorial state. It switches the HUD back to GAME,
            // records completion so later idles and entries are skipped, and removes the arrow if
            // it has loaded.
            _notificationsService.ShowNotification(DondKey, HostNotificationType.FTUE, null, () =>
            {
                _hudController.SetScreen(GameScreen, null);
                _user.CompleteFTUE("dondEnter");
                if (_arrowGo != null) Destroy(_arrowGo);
            }, false, true);
        }

        private void OnDestroy()
        {
            _signalBus.TryUnsubscribe<GameIdleSignal>(OnGameIdle);
            _signalBus.TryUnsubscribe<GameEnteredSignal>(OnGameStarted);
            _hudController.BackToLobbyRequested -= BackToLobbyRequested;
        }
    }
}
