/*
 * Tracks the game state in static fields and rebroadcasts each accepted state name as its own
 * event. While paused, an incoming state is held in nextState and Pause is raised again. On
 * PauseOut it re-raises StateChanged with the held state, or with the state before pausing if none
 * was held.
 */
using UnityEngine;
using Cinemachine;

public class CardsStatesController : MonoBehaviour
{
	public const string Init = "PokerInit";
	public const string BetPhase = "BetPhase";
	public const string FirstDeal = "FirstDeal";
	public const string HoldPhase = "HoldPhase";
	public const string SecondDeal = "SecondDeal";
	public const string ResultsPhase = "ResultsPhase";
	public const string DONPopup = "DONPopup";
	public const string DONSelect = "DONSelect";
	public const string DONDeal = "DONDeal";
	public const string DONResults = "DONResults";
	public const string Pause = "Pause";
	public const string PauseOut = "PauseOut";
	public const string StateChangeEvent = "StateChanged";
	
	public static string CurrentState
	{
		get { return currentState; }
	}
	
	private static string prevState = "";
	private static string nextState = "";
	private static string currentState = "";

	private void Awake()
	{
		// The statics outlive the instance, so each new controller starts from an empty state.
		currentState = "";
		EventManager.RegisterEvent(StateChangeEvent, StateChanged, 0);
	}

	private void OnDestroy()
	{
		EventManager.RemoveEvent(StateChangeEvent, StateChanged);
	}
	
	private void StateChanged(object[] param)
	{
		if ((string)param[0] == PauseOut)
		{
			currentState = PauseOut;

			if (nextState != "")
			{
				// This nested trigger runs before nextState is cleared. It takes the last branch
				// because currentState is now PauseOut.
				EventManager.TriggerEvent(StateChangeEvent, new object[]{ nextState });
			}
			else
			{
				EventManager.TriggerEvent(StateChangeEvent, new object[]{ prevState });
			}
			
			nextState = "";
		}
		else if (currentState == Pause && (string)param[0] != Pause)
		{
			//Hold the state change
			nextState = (string)param[0];
			// Re-raises the Pause event while the incoming state waits. For example, FirstDeal
			// during a pause is replayed on PauseOut.
			EventManager.TriggerEvent(Pause);
		}
		else 
		{
			if ((string)param[0] == Pause && currentState != Pause)
			{
				// Records the state only on entering pause, so repeated Pause events keep the
				// original state.
				prevState = currentState;
			}

			currentState = (string)param[0];
			// Broadcasts the state name itself, for example "BetPhase", as an event.
			EventManager.TriggerEvent(currentState);
		}

	}
}
