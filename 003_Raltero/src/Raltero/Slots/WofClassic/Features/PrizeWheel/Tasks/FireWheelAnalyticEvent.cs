/*
 * Sequence task that raises either the mini-game begin delegate or the mini-game ended delegate
 * with the configured event id. The isBeginMiniGame flag picks which one. The task completes
 * whether or not a delegate was raised.
 */
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.GameLoadLogging;
using Raltero.Slots.Sequences;
using Raltero.Slots.WofClassic.Features.PrizeWheel.Model;
using Raltero.Slots.Bets;
using Raltero.Modules.Games;

namespace Raltero.Slots.WofClassic.Features.PrizeWheel.Tasks
{
	[SPKTask("WofFireGameAnalyticsEvent")]
	[SPKParameter("EventID", typeof(string), Index = 0)]
	[SPKParameter("isBeginMiniGame", typeof(bool), Index = 1)]
	public class FireWheelAnalyticEvent : AbstractTask
	{
		string eventID;
		bool isBeginMiniGame;
		PublishMinigameEndedEvent miniGameEnd;
		PublishMinigameBeginEvent miniGameBegin;
		IPrizeWheelModel prizeWheelModel;
		IBetModel betmodel;

		public FireWheelAnalyticEvent(PublishMinigameEndedEvent _miniGameEnd, PublishMinigameBeginEvent _miniGameBegin, IPrizeWheelModel _prizeWheelModel, string _eventID, bool _isBeginMiniGame, IBetModel _betmodel)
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
			if(isBeginMiniGame)
			{
				// A null delegate has no handlers, so the call is skipped rather than invoked.
				if(miniGameBegin != null)
				{
					// Begin reports 0 as its second value; end reports the wheel's total win and
					// the current total bet.
					miniGameBegin(eventID, 0);
				}
			}
			else
			{
				if(miniGameEnd != null)
				{
					miniGameEnd(eventID, prizeWheelModel.TotalWin, betmodel.CurrentTotalBet);
				}
			}
			Complete();
		}
	}
}
