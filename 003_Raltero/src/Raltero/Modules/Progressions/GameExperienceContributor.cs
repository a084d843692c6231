/*
 * MonoBehaviour that turns game events into experience. Bet, poker round start and bingo game
 * start signals each play an XP effect and add bet experience, while a bingo result plays the
 * effect at a fixed spot and adds end-of-bingo experience. When the active game reaches Started or
 * Instatiated, it looks for the game's bet button and the camera that draws it, so the effect can
 * appear over the button in viewport space. Subscriptions made on injection are removed in
 * OnDestroy.
 */
using System;
using System.Collections.Generic;
using Frame.Logger;
using Raltero.Modules.FX;
using Raltero.Modules.Games;
using Raltero.Modules.Rewards;
using Raltero.Slots.Keypad.BaseGame.SpinButton;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.Progressions
{
    public class GameExperienceContributor : MonoBehaviour
    {
        /// <summary>
        /// Viewport position used for the bet effect whenever no bet button or rendering camera was
        /// found.
        /// </summary>
        [SerializeField]
        private Vector2 _betDefaultPos;

        [SerializeField] 
        private Vector2 _bingoEndDefaultPos;
        
        private IVFXService _vfx;
        private SignalBus _signalBus;
        private IGameActivationModel _gameModel;
        private GrandProgressionsService _progressionService;

        private Transform _betButton;
        private Camera _renderingCamera;
        
        [Inject]
        void Init(IVFXService vfxService, 
            SignalBus signalBus,
            IGameActivationModel gameModel,
            GrandProgressionsService progressionService)
        {
            _vfx = vfxService;
            _signalBus = signalBus;
            _gameModel = gameModel;
            _progressionService = progressionService;
            
            _gameModel.StateChanged += OnGameStateChanged;
            _signalBus.Subscribe<BetPlacedSignal>(OnBetPlaced);
            _signalBus.Subscribe<PokerRoundStartSignal>(OnBetPlaced);
            _signalBus.Subscribe<BingoResultSignal>(OnBingoResult);
            _signalBus.Subscribe<BingoGameStartedSignal>(OnBetPlaced);
        }

        private void OnGameStateChanged(GameActivationState state)
        {
            if (state == GameActivationState.Started || state == GameActivationState.Instatiated)
            {
                // The search runs only while no button is cached; once the cached button's object
                // is destroyed, Unity's null comparison lets the search run again for a new game
                // instance.
                if (_betButton == null && _gameModel.GameInstance != null)
                {
                    // Buttons are tried in the order spin, bingo play, deal, with inactive
                    // children included; the first kind found wins.
                    var betButtonSpin = _gameModel.GameInstance.GetComponentInChildren<SpinButton>(true);
                    if (betButtonSpin != null)
                    {
                        _betButton = betButtonSpin.transform;
                    }
                    else
                    {
                        var betButtonBingo = _gameModel.GameInstance.GetComponentInChildren<BingoPlayButton>(true);
                        if (betButtonBingo != null)
                        {
                            _betButton = betButtonBingo.transform;
                        }
                        else
                        {
                            var betButtonDeal = _gameModel.GameInstance.GetComponentInChildren<DealButton>(true);
                            if (betButtonDeal != null)
                            {
                                _betButton = betButtonDeal.transform;
                            }
                        }
                    }

                    if (_betButton != null)
                    {
                        var layerIndex = _betButton.gameObject.layer;
                        var cams = new List<Camera>(Camera.allCameras);
                        // Picks the last camera in Camera.allCameras whose culling mask includes
                        // the button's layer; for layer 5 the check reads bit 5, so a mask of 32
                        // matches and a mask of 16 does not.
                        _renderingCamera = cams.FindLast(cam => (cam.cullingMask >> layerIndex & 1) != 0);
                    }
                }
            }
        }

        private void OnBetPlaced()
        {
            if (_betButton != null && _renderingCamera != null)
            {
                // Converts the button's world position into the viewport coordinates of the camera
                // that draws it.
                var viewportPos = _renderingCamera.WorldToViewportPoint(_betButton.position);
                _vfx.RequestViewportRelativeVFX(viewportPos, VFXType.XP);
            }
            else
            {
                _vfx.RequestViewportRelativeVFX(_betDefaultPos, VFXType.XP);
            }
            // Experience is contributed whether or not the effect was placed over the button.
            _progressionService.ContributeGameBet();
        }

        private void OnBingoResult()
        {
            _vfx.RequestViewportRelativeVFX(_bingoEndDefaultPos, VFXType.XP);
            _progressionService.ContributeBingoResult();
        }

        private void OnDestroy()
        {
            _signalBus.TryUnsubscribe<BetPlacedSignal>(OnBetPlaced);
            _signalBus.TryUnsubscribe<PokerRoundStartSignal>(OnBetPlaced);
            _signalBus.TryUnsubscribe<BingoResultSignal>(OnBingoResult);
            _signalBus.TryUnsubscribe<BingoGameStartedSignal>(OnBetPlaced);
            _gameModel.StateChanged -= OnGameStateChanged;
        }
    }
}
