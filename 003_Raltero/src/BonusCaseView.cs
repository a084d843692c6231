using System;
using UnityEngine;
using TMPro;
using Raltero.Slots.Animation;
using Raltero.Slots.Utils;

/// <summary>
/// Displays a bonus case & plays its animations on demand
/// </summary>
public class BonusCaseView : MonoBehaviour
{
	//This script expects these trigger to transition to the AnimationStateEvent state with a payload of Transform
	const string REVEAL = "Reveal";
	const string TRANSFORM = "Transform";

	/// <summary>
	/// Text that displays the win amount
	/// </summary>
	[SerializeField]
	TMP_Text _text;

	/// <summary>
	/// Animator used for Reveal and Transform animations
	/// Requires the following triggers set up as follows:
	/// Reveal trigger transitions to AnimationStateEvent with a PayLoad of Reveal
	/// Transform trigger transitions to AnimationStateEvent with a PayLoad of Transform
	/// </summary>
	[Tooltip("Requires the following triggers set up as follows:\n" +
		"Reveal trigger transitions to AnimationStateEvent with a PayLoad of Reveal\n" +
		"Transform trigger transitions to AnimationStateEvent with a PayLoad of Transform")]
	[SerializeField]
	Animator _animator;

	/// <summary>
	/// Formatter that determines how the win amount is displayed
	/// </summary>
	[SerializeField]
	CoinFormat _coinFormat;

	long _winAmount;

	/// <summary>
	/// The amount to be displayed
	/// </summary>
	public long WinAmount
	{
		get
		{
			return _winAmount;
		}
		set
		{
			// Stores the value and refreshes the label in one step; _text must be assigned before
			// the first set.
			_text.text = FormattingTools.FormatCoins(_winAmount = value, _coinFormat);
		}
	}

	/// <summary>
	/// Reveal animation callback
	/// </summary>
	Action<BonusCaseView> _onRevealComplete;

	/// <summary>
	/// Start the reveal animation
	/// </summary>
	public void Reveal(Action<BonusCaseView> onComplete)
	{
		// A second Reveal before completion replaces the earlier callback, which then never fires.
		_onRevealComplete = onComplete;

		bool hasStateEvent = false;
		// Subscribes to every matching state event; each unsubscribes on first completion, so the
		// callback runs once.
		foreach (AnimationStateEvent stateEvent in
			_animator.GetBehaviours<AnimationStateEvent>())
		{
			if (stateEvent.PayLoad == REVEAL)
			{
				hasStateEvent = true;
				stateEvent.StateEnter += OnRevealComplete;
			}
		}

		// Fails loudly, since without a matching state event the completion callback could never
		// run.
		if (!hasStateEvent)
		{
			throw new Exception(_animator.name + " animator is missing an AnimationStateEvent with a pay-load of " + REVEAL);
		}

		// The trigger is set only after subscribing, so an immediate state entry is not missed.
		_animator.SetTrigger(REVEAL);
	}

	/// <summary>
	/// Call the reveal callback on complete
	/// </summary>
	/// <param name="animation">The AnimationStateEvent that fired this callback</param>
	void OnRevealComplete(AnimationStateEvent animation)
	{
		foreach (AnimationStateEvent stateEvent in _animator.GetBehaviours<AnimationStateEvent>())
		{
			if (stateEvent.PayLoad == REVEAL)
			{
				// Removes all subscriptions before calling back, so repeated state entries do not
				// fire it again.
				stateEvent.StateEnter -= OnRevealComplete;
			}
		}

		//Notify the caller that the animation completed
		if (_onRevealComplete != null)
		{
			_onRevealComplete(this);
			// Cleared after the call, so a callback that starts a new Reveal gets its own callback
			// replaced with null.
			_onRevealComplete = null;
		}
	}

	/// <summary>
	/// Transform animation callback
	/// </summary>
	Action<BonusCaseView> _onTransformComplete;

	/// <summary>
	/// Start the transform animation
	/// </summary>
	public void Transform(Action<BonusCaseView> onComplete)
	{
		// Same contract as Reveal, for the Transform trigger and payload.
		_onTransformComplete = onComplete;

		bool hasStateEvent = false;
		foreach (AnimationStateEvent stateEvent in
			_animator.GetBehaviours<AnimationStateEvent>())
		{
			if (stateEvent.PayLoad == TRANSFORM)
			{
				hasStateEvent = true;
				stateEvent.StateEnter += OnTransformComplete;
			}
		}

		if (!hasStateEvent)
		{
			throw new Exception(_animator.name + " animator is missing an AnimationStateEvent with a pay-load of " + TRANSFORM);
		}

		_animator.SetTrigger(TRANSFORM);
	}

	/// <summary>
	/// Call the transform callback on complete
	/// </summary>
	/// <param name="animation">The AnimationStateEvent that fired this callback</param>
	void OnTransformComplete(AnimationStateEvent animation)
	{
		foreach (AnimationStateEvent stateEvent in _animator.GetBehaviours<AnimationStateEvent>())
		{
			if (stateEvent.PayLoad == TRANSFORM)
			{
				stateEvent.StateEnter -= OnTransformComplete;
			}
		}

		//Notify the caller that the animation completed
		if (_onTransformComplete != null)
		{
			_onTransformComplete(this);
			_onTransformComplete = null;
		}
	}
}
