using UnityEngine;

/// <summary>
/// Drives the dashboard camera through its Animator. The dashboard is idle while the Animator
/// rests in its Idle state on the base layer and is not blending to another state.
/// </summary>
[RequireComponent(typeof(Animator))]
public class DashboardStateControl : MonoBehaviour
{
	private const string IdleState = "Idle";

	private Animator _animator;

	private Animator Animator
	{
		get
		{
			if (_animator == null)
				_animator = GetComponent<Animator>();
			return _animator;
		}
	}

	public bool IsIdle
	{
		get { return !Animator.IsInTransition(0) && Animator.GetCurrentAnimatorStateInfo(0).IsName(IdleState); }
	}

	/// <summary>
	/// Starts the camera animation named by the trigger, e.g. "GoToSlots".
	/// </summary>
	public void AnimateCamera(string trigger)
	{
		Animator.SetTrigger(trigger);
	}
}
