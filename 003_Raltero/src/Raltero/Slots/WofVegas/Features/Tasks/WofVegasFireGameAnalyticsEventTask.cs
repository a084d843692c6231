/*
 * Publishes a minigame analytics event through one of two injected delegates and then completes. A
 * begin event calls the begin publisher with the event id and 0. Any other event calls the end
 * publisher with the event id, 0 and the current total bet.
 */
using System;
using Assets.Games.SlotsProductionKit.Scripts.Raltero.Slots.GameStates.Configuration;
using Frame.Core.Analytics.DataContainer;
using Frame.Core.Analytics.Events.v2;
using Raltero.Core;
using Raltero.Modules.Games;
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.SpinService.SlotGame.GridConstruction;
using Raltero.Slots.Sequences;
using Raltero.Slots.Services;
using Raltero.Slots.Services.SpinService.SlotGame.Data;
using Raltero.Slots.Services.SpinService.SlotGame.Response;
using Games.ScriptsOnly.Scripts.Services.Providers;
using Raltero.Slots.Util;
using Newtonsoft.Json;
using UnityEngine;
using Zenject;
using IFeatureStateProvider = Raltero.Slots.Services.IFeatureStateProvider;

namespace Raltero.Slots.WofVegas.Features.Tasks
{
    [SPKTask("WofVegasFireGameAnalyticsEventTask")]
    [SPKParameter("EventID", typeof(string), Index = 0)]
    [SPKParameter("isBeginMiniGame", typeof(bool), Index = 1)]
    [SPKParameter("isDoubleSpin", typeof(bool), Index = 2)]
    [SPKParameter("isEnvelop", typeof(bool), Index = 3)]
    [SPKParameter("isMultiPointer", typeof(bool), Index = 4)]
    public class WofVegasFireGameAnalyticsEventTask : AbstractTask
    {
        private string      eventID;
        private bool        isBeginMiniGame;
        private bool        isEnvelop;
        private bool        isDoubleSpin;
        private bool        isMultiPointer;

        /// <summary>
        /// Delegates invoked like methods. The end publisher also takes the total bet, and the
        /// begin publisher takes only the id and a number.
        /// </summary>
        private PublishMinigameEndedEvent    miniGameEnd;
        private PublishMinigameBeginEvent    miniGameBegin;
        private IBetModel                    betmodel;
        private IWofVegasGameSpecificValuesParser gameSpecificValuesParser;

        [Inject] private ISessionWinDataWofVegasHelper _sessionWinDataWofVegasHelper;

        public WofVegasFireGameAnalyticsEventTask(
            PublishMinigameEndedEvent   _miniGameEnd,
            PublishMinigameBeginEvent   _miniGameBegin,
            IWofVegasGameSpecificValuesParser _gameSpecificValuesParser,
            string  _eventID,
            bool    _isBeginMiniGame,
            bool    _doubleSpin,
            bool    _isEnvelop,
            bool    _isMultiPointer,
            IBetModel _betmodel
        )
        {
            eventID         = _eventID;
            miniGameEnd     = _miniGameEnd;
            miniGameBegin   = _miniGameBegin;
            isBeginMiniGame = _isBeginMiniGame;
            // The SPK parameter isDoubleSpin arrives here through the constructor argument
            // _doubleSpin.
            isDoubleSpin = _doubleSpin;
            isEnvelop = _isEnvelop;
            isMultiPointer = _isMultiPointer;
            gameSpecificValuesParser = _gameSpecificValuesParser;
            betmodel        = _betmodel;
        }

        public override void Execute()
        {
            
            // The isBeginMiniGame parameter alone chooses the branch; no other flag affects which
            // event is sent.
            if (isBeginMiniGame)
            {
                // A null begin publisher is skipped silently, and the end branch gets the same
                // effect through ?.Invoke.
                if (miniGameBegin != null)
                {
                    miniGameBegin(eventID, 0);
                }
            }
            else
            {
                miniGameEnd?.Invoke(
                    eventID, 
                    0,
                   betmodel.CurrentTotalBet
                );      
            }

            // Completes right after the publish call, whichever branch ran and even when the
            // publisher was null.
            Complete();
        }
    }
}
