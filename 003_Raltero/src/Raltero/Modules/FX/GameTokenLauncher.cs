/*
 * Plays the token VFX at the current game's win box when a slot spin succeeds, a poker round pays
 * out or a bingo result arrives. On a Started or Instatiated state change it finds the game
 * instance's win box and the camera that renders it. The spin and poker handlers turn that box's
 * world position into viewport coordinates. They fall back to serialized per-game default viewport
 * positions when either lookup found nothing. Subscriptions made at injection are removed on
 * destroy.
 */
using Zenject;
using Raltero.Modules.Games;
using Raltero.Slots.Keypad.BaseGame.Win;
using System.Collections.Generic;
using System;
using UnityEngine;

namespace Raltero.Modules.FX
{
    public class GameTokenLauncher : MonoBehaviour
    {
        /// <summary>
        /// Fallback positions in Unity viewport space (0 to 1 per axis); the bingo one is the only
        /// position bingo ever uses.
        /// </summary>
        [SerializeField] private Vector2 _slotWinBoxDefaultPos;
        [SerializeField] private Vector2 _pokerWinBoxDefaultPos;
        [SerializeField] private Vector2 _bingoWinBoxDefaultPos;

        private IVFXService _vfx;
        private SignalBus _signalBus;
        private IGameActivationModel _gameModel;
        /// <summary>
        /// Set by the state handler and read by the spin and poker handlers.
        /// </summary>
        private Transform _winBox;
        private Camera _renderingCamera;

        [Inject]
        void Init(IVFXService vfxService, SignalBus signalBus, IGameActivationModel gameModel)
        {
            _vfx = vfxService;
            _signalBus = signalBus;
            _gameModel = gameModel;
            _gameModel.StateChanged += OnGameStateChanged;
            
            _signalBus.Subscribe<SpinSuccessSignal>(OnSpinSuccess);
            _signalBus.Subscribe<PokerRoundOverSignal>(OnPokerResults);
            _signalBus.Subscribe<BingoResultSignal>(OnBingoResult);
        }

        private void OnGameStateChanged(GameActivationState state)
        {
            if (state == GameActivationState.Started || state == GameActivationState.Instatiated)
            {
                // Skips the search once a box is cached or while no game instance exists. The
                // types are tried in the order slots, DwPokerMessageUI, old video poker and bingo,
                // and the first match wins; the true argument also searches inactive children.
                if (_winBox == null && _gameModel.GameInstance != null)
                {
                    // Try to get slots win box
                    WinBox boxSlots = _gameModel.GameInstance.GetComponentInChildren<WinBox>(true);
                    if (boxSlots != null) { _winBox = boxSlots.transform; }
                    else
                    {
                        // Try to get poker win box
                        DwPokerMessageUI boxPoker = _gameModel.GameInstance.GetComponentInChildren<DwPokerMessageUI>(true);
                        if (boxPoker != null) { _winBox = boxPoker.transform; }
                        else
                        {
                            // Try to get old video poker win box
                            OvpMessageUI boxVidPoker = _gameModel.GameInstance.GetComponentInChildren<OvpMessageUI>(true);
                            if (boxVidPoker != null) { _winBox = boxVidPoker.transform; }
                            else
                            {
                                // Try to get Bingo win box
                                WinController boxBingo = _gameModel.GameInstance.GetComponentInChildren<WinController>(true);
                                // For bingo the box is the controller's winValue object, not the
                                // controller itself.
                                if (boxBingo != null) { _winBox = boxBingo.winValue.transform; }
                            }
                        }
                    }

                    // Get camera rendering the winbox
                    if (_winBox != null)
                    {
                        // Picks the last enabled camera whose culling mask includes the box's
                        // layer, so when several cameras draw it, the later one in
                        // Camera.allCameras wins. Example: on layer 5, a mask of 32 gives (32 >>
                        // 5) & 1 = 1, a match, while a mask of 16 gives 0.
                        int winboxLayer = _winBox.gameObject.layer;
                        List<Camera> rendercam = new List<Camera>(Camera.allCameras);
                        _renderingCamera = rendercam.FindLast
                        (
                            cam => ((cam.cullingMask >> winboxLayer) & 1) != 0
                        );
                    }
                }
            }
        }

        /// <summary>Play the gametoken fx for slots game</summary>
        private void OnSpinSuccess()
        {
            // In this case, try getting the win box for current game (if any), otherwise use defaults.
            if ( _winBox != null && _renderingCamera != null )
            {
                // The Vector3 viewport point narrows to the Vector2 parameter, dropping its depth.
                _vfx.RequestViewportRelativeVFX(_renderingCamera.WorldToViewportPoint(_winBox.position), VFXType.Tokens);
            }
            else
            {
                _vfx.RequestViewportRelativeVFX(_slotWinBoxDefaultPos, VFXType.Tokens);
            }
        }

        /// <summary>Play the gametoken fx for bingo game</summary>
        private void OnBingoResult()
        {
            // Bingo always uses the default win box position
            _vfx.RequestViewportRelativeVFX(_bingoWinBoxDefaultPos, VFXType.Tokens);
        }

        /// <summary>
        /// Only play the game token fx for poker when winnings happen
        /// </summary>
        /// <param name="signal"></param>
        private void OnPokerResults(PokerRoundOverSignal signal)
        {
            // Rounds paying zero or fewer coins play no tokens.
            if (signal.CoinsRewarded > 0)
            {
                if (_winBox != null && _renderingCamera != null)
                {
                    _vfx.RequestViewportRelativeVFX(_renderingCamera.WorldToViewportPoint(_winBox.position), VFXType.Tokens);
                }
                else
                {
                    _vfx.RequestViewportRelativeVFX(_pokerWinBoxDefaultPos, VFXType.Tokens);
                }
            }
        }

        /// <summary>
        /// TryUnsubscribe tolerates handlers that are not subscribed, and removing the model
        /// handler stops the model from calling into a destroyed component.
        /// </summary>
        void OnDestroy()
        {
            _signalBus.TryUnsubscribe<SpinSuccessSignal>(OnSpinSuccess);
            _signalBus.TryUnsubscribe<BingoResultSignal>(OnBingoResult);
            _signalBus.TryUnsubscribe<PokerRoundOverSignal>(OnPokerResults);
            _gameModel.StateChanged -= OnGameStateChanged;
        }
    }

}
