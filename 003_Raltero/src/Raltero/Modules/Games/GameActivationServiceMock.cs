/*
 * Keeps game activation state in memory for both IGameActivationModel and IGameActivationService.
 * Every state change goes through one setter that raises StateChanged only when the value differs.
 * LoadGame records the id and moves to Loading, and RegisterGameInstance holds one GameObject and
 * moves to Instatiated. UpdateGameActivateState can set any state. Game metadata is a dictionary
 * keyed by game id, replaced whole by SetGamesMetadata.
 */
using Canoe.Console;
using Frame.ScreenManagement;
using Raltero.Exceptions;
using Raltero.Services.Games;
using Raltero.Services.NetworkServices;
using Modules.Utilities.ReactivePrefabContainer;
using Frame.ScreenStack;
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;
using Logger = Frame.Logger.RalteroLog;
using Raltero.Modules.Games.AssetHandling;
using Frame.Orchestration;
using Raltero.Modules.Games.Press;
using Modules.Achievements.Scripts.Playzzup.Common.Services;
using Newtonsoft.Json;

namespace Raltero.Modules.Games
{
    public class GameActivationServiceMock : IGameActivationModel, IGameActivationService
    {
        public GameObject GameInstance { get; private set; }

        private GameActivationState _state;
        public GameActivationState State
        {
            get { return this._state; }
            private set
            {
                // Assigning the current state again raises nothing, so subscribers see only real
                // transitions.
                if (this._state != value)
                {
                    this._state = value;
                    StateChanged?.Invoke(this._state);
                }
            }
        }
        public bool HelpScreenActive { get; }
        public bool IsInGame { get; }
        public string GameId { get; private set; } = string.Empty;

        private Dictionary<string, Dictionary<string, object>> _metadata = new Dictionary<string, Dictionary<string, object>>();

        public event Action<GameActivationState> StateChanged;
        public event Action<bool> HelpScreenStateChanged;

        public GameActivationServiceMock ()
        {
            // Written to the field rather than the property, so no StateChanged fires during
            // construction.
            _state = GameActivationState.NotRequested;
        }


        public void LoadGame(string gameId, string location = "", int index = -1)
        {
            // location and index are accepted but not used.
            GameId = gameId;

            State = GameActivationState.Loading;
        }

        public string CurrentLocation
        {
            get
            {
                // IsInGame has no setter and is never assigned, so it stays false and this getter
                // returns "mock-lobby".
                if (IsInGame)
                {
                    return GameId;
                }

                return "mock-lobby";
            }
        }

        public Raltero.Modules.Games.GameGroup GameGroup => GameGroup.SLOT;
        
        public bool IsInHtml5Game => false;

        public void UpdateGameActivateState (GameActivationState state)
        {
            State = state;
        }

        public void RegisterGameInstance (GameObject game)
        {
            // One instance at a time: DisposeGameInstance must run before another instance can be
            // registered.
            if (GameInstance != null)
            {
                throw new Exception ("Trying to register game instance when already an instance registered");
            }
            GameInstance = game;
            State = GameActivationState.Instatiated;
        }

        public void DisposeGameInstance ()
        {
            // Disposing leaves State unchanged.
            GameObject.Destroy (GameInstance);
            GameInstance = null;
        }

        public void SetGamesMetadata(Dictionary<string, Dictionary<string, object>> metadata)
        {
            // Stored by reference; passing null here makes later TryGetGameMetadata calls throw.
            _metadata = metadata;
        }

        public bool TryGetGameMetadata(string gameID, out Dictionary<string, object> metadata)
        {
            return _metadata.TryGetValue(gameID, out metadata);
        }
    }
}
