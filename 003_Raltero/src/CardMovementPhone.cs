/*
 * Slides this object by `distance` when a card switch selects a negative card and returns it to
 * its start position for any other value. A game reset restores the start position and clears the
 * tracked card.
 */
using UnityEngine;

public class CardMovementPhone : MonoBehaviour, IBingoEventListener
{
	public Vector3 distance;

	private Vector3 _startPos;

	private int _pos;

	private void Awake()
	{
		_startPos = base.transform.localPosition;
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameResetEvent");
		SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoSwitchCardEvent");
	}

	public bool CleanupListeners()
	{
		return true;
	}

	public bool HandleEvent(IBingoEvent evt)
	{
		if (evt.GetType() == typeof(BingoGameResetEvent))
		{
			base.transform.localPosition = _startPos;
			_pos = 0;
		}
		else if (evt.GetType() == typeof(BingoSwitchCardEvent))
		{
			// While at card 0, the current position is re-captured as the start, so layout changes
			// made before switching are kept.
			if (_pos == 0)
			{
				_startPos = base.transform.localPosition;
			}
			BingoSwitchCardEvent bingoSwitchCardEvent = evt as BingoSwitchCardEvent;
			if (bingoSwitchCardEvent.SelectedCard != _pos)
			{
				_pos = bingoSwitchCardEvent.SelectedCard;
				if (_pos < 0)
				{
					base.transform.localPosition += distance;
				}
				else
				{
					base.transform.localPosition = _startPos;
				}
			}
		}
		return false;
	}
}
