/*
 * Fires one mini-game analytics event per run, chosen by its flags, then completes. A begin event
 * takes priority and carries the event id with 0; otherwise an end event carries the event id, a
 * payout and the current total bet, with the payout taken from the envelope model when isEnvelop
 * is set, or else from the money wheel model when isMoneyWHeel is set.
 */
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Wof3d.Features.Envelope.Model;
using Raltero.Slots.Wof3d.Features.MoneyWheel.Model;
using Raltero.Modules.Games;


namespace Raltero.Slots.Wof3d.Features.Envelope.Tasks
{
    [SPKTask("Wof3dFireGameAnalyticsEvent")]
    [SPKParameter("EventID", typeof(string), Index = 0)]
    [SPKParameter("isBeginMiniGame", typeof(bool), Index = 1)]
    [SPKParameter("isEnvelop",typeof(bool),Index =2)]
    [SPKParameter("isMoneyWheel",typeof(bool),Index =3)]
    public class Wof3dGameAnalyticsEventTask : AbstractTask
    {


        private string eventID;
        private bool isBeginMiniGame;
        private bool isEnvelop;
        private bool isMoneyWHeel;


        private PublishMinigameEndedEvent miniGameEnd;
        private PublishMinigameBeginEvent miniGameBegin;

        private IBetModel betmodel;
        private IEnvelopeModel envelopeModel;
        private IMoneyWheelModel moneyWheelModel;

        public Wof3dGameAnalyticsEventTask(PublishMinigameEndedEvent _miniGameEnd, 
                                           PublishMinigameBeginEvent _miniGameBegin,
                                           IEnvelopeModel _envelopeModel,
                                           IMoneyWheelModel _moneyWheelModel,
                                            string _eventID, bool _isBeginMiniGame,
                                            bool _isEnvelop, bool _isMoneyWHeel,
                                            IBetModel _betmodel)
        {
            eventID = _eventID;
            miniGameEnd = _miniGameEnd;
            miniGameBegin = _miniGameBegin;
            isBeginMiniGame = _isBeginMiniGame;
            betmodel = _betmodel;
            envelopeModel = _envelopeModel;
            moneyWheelModel = _moneyWheelModel;
            isEnvelop = _isEnvelop;
            isMoneyWHeel = _isMoneyWHeel;
        }
        public override void Execute()
        {
                 // Flags are checked in this order, so with several set only the first counts;
                 // with none set no event fires but the task still completes.
                 if(isBeginMiniGame){
                    if(miniGameBegin != null){
                        miniGameBegin?.Invoke(eventID, 0);
                    }
                }
                else if(isEnvelop){
                    // A missing end publisher skips the event without stopping the task.
                    miniGameEnd?.Invoke(eventID,envelopeModel.Payout,betmodel.CurrentTotalBet);
                }
                else if(isMoneyWHeel){
                    // The money wheel payout is read at run time, so it reflects the model's
                    // current value.
                    miniGameEnd?.Invoke(eventID,moneyWheelModel.Payout,betmodel.CurrentTotalBet);
                }
                Complete();
        }
    }
}
