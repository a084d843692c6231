/*
 * Tracks which game was requested, where it is in its activation lifecycle, and the game object it
 * owns. LoadGame records the id, fires a requested analytics event with a fresh GUID, and fires
 * the orchestrator's load trigger with the location and id. UpdateGameActivateState, called by
 * ChangeGameActivationStateTask, moves the state; RegisterGameInstance and DisposeGameInstance
 * manage the object. Each real state change raises StateChanged, and entering NotRequested or
 * Started also fires the exit or start analytics event. Per-game metadata is held as one
 * replaceable map.
 */
using UnityEngine;
using Frame.Authentication;
using System.Collections.Generic;
using Modules.Game.Scripts.App;

namespace Raltero.Modules.Games
{
    public class GameActivationService : IGameActivationModel, IGameActivationService
    {
        public string GameId { get; private set; }

        public GameObject GameInstance { get; private set; }

        private GameActivationState _state;
        public GameActivationState State
        {
            get
            {
                return _state;
            }
            private set
            {
                // Assigning the current value again does nothing, so events and analytics fire
                // only on real changes.
                if (_state != value)
                {
                    _state = value;
                    switch (_state)
                    {
                        case GameActivationState.Active:
                            break;
                        case GameActivationState.NotRequested:
                            _analyticsService.FireGameExited();
                            break;
                        case GameActivationState.Loading:
                            break;
                        case GameActivationState.Loaded:
                            break;
                        case GameActivationState.Instatiated:
                            break;
                        case GameActivationState.Started:
                            _analyticsService.FireGameStarted();
                            break;
                        case GameActivationState.Disposed:
                            break;
                    }
                    StateChanged?.Invoke(_state);
                }
            }
        }

        /// <summary>
        /// Every state other than NotRequested counts as in game, Disposed included.
        /// </summary>
        public bool IsInGame { get => State != GameActivationState.NotRequested; }

        public event System.Action<GameActivationState> StateChanged;


        private readonly Frame.Orchestration.IOrchestrator _orchestrator;
        private readonly IGameAnalyticsService _analyticsService;
        private readonly string _loadGameTrigger;
        private Dictionary<string, Dictionary<string, object>> _metadata = new Dictionary<string, Dictionary<string, object>>();

        public GameActivationService(Frame.Orchestration.IOrchestrator orchestrator, IGameAnalyticsService analyticsService, string loadGameTrigger)
        {
            _orchestrator = orchestrator;
            _analyticsService = analyticsService;
            _loadGameTrigger = loadGameTrigger;
            // Writes the field directly, so construction raises no StateChanged and fires no exit
            // analytics.
            _state = GameActivationState.NotRequested;
        }

        /// <summary>
        /// GameId is set before the trigger fires. Nothing else in this class sets or clears it, so
        /// it keeps the last requested id after exit.
        /// </summary>
        public void LoadGame(string gameId, string location = "", int index = -1)
        {
            GameId = gameId;
            _analyticsService.FireGameRequested(gameId, location, System.Guid.NewGuid().ToString(), index);
            _orchestrator.Fire(_loadGameTrigger, location, gameId);
        }

        public void UpdateGameActivateState(GameActivationState state)
        {
            State = state;
        }

        public void RegisterGameInstance(GameObject game)
        {
            // Only one instance may be held at a time; registering again before
            // DisposeGameInstance throws. Successful registration moves the state to Instatiated.
            if (GameInstance != null)
            {
                throw new System.Exception("Trying to register room instance when already an instance registered");
            }
            GameInstance = game;
            State = GameActivationState.Instatiated;
        }

        /// <summary>
        /// Destroys and clears the instance but leaves State as it was.
        /// </summary>
        public void DisposeGameInstance()
        {
            Object.Destroy(GameInstance);
            GameInstance = null;
        }

        public void SetGamesMetadata(Dictionary<string, Dictionary<string, object>> metadata)
        {
            // Stores the given map reference itself and replaces any earlier one completely.
            _metadata = metadata;
        }

        public bool TryGetGameMetadata(string gameID, out Dictionary<string, object> metadata)
        {
            return _metadata.TryGetValue(gameID, out metadata);
        }
    }
}
