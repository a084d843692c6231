/*
 * Listens for BingoQueueAdditionalBall and, only once the game is over, resumes play: it raises a
 * continue event for one ball, then an event to leave the countdown.
 */
using UnityEngine;

public class BingoBonusPlayOn : MonoBehaviour, IBingoEventListener
{
	// Use this for initialization
	void Awake ()
	{
		AttachListeners();
	}

	void AttachListeners()
	{
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, typeof(BingoQueueAdditionalBall).Name);
	}

	void ContinueGame()
	{
		if (BingoGameControl.Instance.GameOver)
		{
			SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoContinueGameEvent(1));
			SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoKickOutOfCountdownEvent());

		}
	}

	public bool HandleEvent (IBingoEvent evt)
	{
		if( evt.GetType() == typeof(BingoQueueAdditionalBall) )
		{
			ContinueGame();
		}
		return false;
	}
	
	public bool CleanupListeners ()
	{
		if( SceneSingleton<BingoEventManager>.Exists )
		{
			// Detaches only while the event manager still exists.
			SceneSingleton<BingoEventManager>.Instance.DetachListener(this, typeof(BingoQueueAdditionalBall).Name);
		}
		return true;
	}
}
