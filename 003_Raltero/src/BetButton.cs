/*
 * Drives one bet up or down button. On BetPhase it re-enables itself when the bet index can still
 * move in its direction, Pause disables it, and an enabled press plays a sound and sends the
 * configured message to the target.
 */
using UnityEngine;

public class BetButton : MonoBehaviour
{
	[SerializeField]
	private bool BetUp;
	[SerializeField]
	private ClassicPoker poker;
	[SerializeField]
	private string function;
	[SerializeField]
	private GameObject target;

	// Use this for initialization
	private void Start()
	{
		// Registered with argument 1, unlike the 0 used elsewhere.
		EventManager.RegisterEvent("StateChanged", Event_StateChanged, 1);
		EventManager.RegisterEvent("Pause", Event_Pause, 0);
	}

	private void OnDestroy()
	{
		EventManager.RemoveEvent("StateChanged", Event_StateChanged);
		EventManager.RemoveEvent("Pause", Event_Pause);
	}

	private void Event_StateChanged(object[] param)
	{
		if ((string)param[0] == "BetPhase")
		{
			// The poker component supplies the current bet index.
			CanBet(poker.BetIndex);
		}
	}

	private void Event_Pause(object[] param)
	{
		GetComponent<UIImageButtonExtended>().disabled = true;
	}

	private void OnPress(bool isPressed)
    {
        if (!isPressed) return;

		if (!GetComponent<UIImageButtonExtended>().disabled)
		{
			if (BetUp)
			{
                EventManager.TriggerEvent("PlaySound", "selectUp");
			}
			else
			{
                EventManager.TriggerEvent("PlaySound", "selectDown");
			}

			// Invokes the inspector-named method on the target; a missing receiver is ignored.
			target.SendMessage(function, SendMessageOptions.DontRequireReceiver);
		}
	}

	public void CanBet(int index)
	{
		// CanBet only enables. With five bet levels, index 4 leaves the up button unchanged and
		// index 0 leaves the down button unchanged.
		if (BetUp && index < ClassicPoker.BETS.Length-1)
		{
			GetComponent<UIImageButtonExtended>().disabled = false;
		}

		if (!BetUp && index > 0)
		{
			GetComponent<UIImageButtonExtended>().disabled = false;
		}
	}
}
