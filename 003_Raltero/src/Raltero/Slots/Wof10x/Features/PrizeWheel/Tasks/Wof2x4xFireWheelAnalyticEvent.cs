/*
 * Publishes a minigame analytics event with the configured event id, then completes immediately.
 * The isBeginMiniGame flag picks the event. A begin event sends the id with 0, and an end event
 * sends the id with the prize wheel's total win and the current total bet. Either publisher may be
 * null; nothing is sent then, but the task still completes.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Utils;
using Raltero.Slots.Wof10x.Features.PrizeWheel.Model;
using Raltero.Slots.WinSequence;
using Raltero.Modules.Games;
using Raltero.Slots.Bets;
using Raltero.Slots.GameFeatures.Freespins;
using Raltero.Slots.Sequences.Tasks;

namespace Raltero.Slots.Wof10x.Features.PrizeWheel.Tasks
{ 
    /// <summary>
    /// The two SPKParameter entries feed the constructor's fourth and fifth arguments, the event id
    /// and the begin flag.
    /// </summary>
    [SPKTask("Wof10xFireGameAnalyticsEvent")]
    [SPKParameter("EventID", typeof(string), Index = 0)]
    [SPKParameter("isBeginMiniGame", typeof(bool), Index = 1)]
    public class Wof2x4xFireWheelAnalyticEvent : AbstractTask
    {
        string eventID;
        bool isBeginMiniGame;
        PublishMinigameEndedEvent miniGameEnd;
        PublishMinigameBeginEvent miniGameBegin;
        Wof2x4xIPrizeWheelModel prizeWheelModel;
        IBetModel betmodel;

        public Wof2x4xFireWheelAnalyticEvent(PublishMinigameEndedEvent _miniGameEnd ,PublishMinigameBeginEvent _miniGameBegin, Wof2x4xIPrizeWheelModel _prizeWheelModel ,string _eventID , bool _isBeginMiniGame , IBetModel _betmodel)
        {
            eventID = _eventID;
            miniGameEnd = _miniGameEnd;
            miniGameBegin = _miniGameBegin;
            prizeWheelModel = _prizeWheelModel;
            isBeginMiniGame = _isBeginMiniGame;
            betmodel = _betmodel;
        }
        public override void Execute()
        {
            if (isBeginMiniGame)
            {
                if (miniGameBegin != null)
                    miniGameBegin(eventID, 0);
            }
            else 
            { 
                // TotalWin and CurrentTotalBet are read when the task runs, so the end event
                // reports whatever the models hold at that moment.
                miniGameEnd?.Invoke(eventID, prizeWheelModel.TotalWin, betmodel.CurrentTotalBet);
            }

            Complete();
        }
    }
}
