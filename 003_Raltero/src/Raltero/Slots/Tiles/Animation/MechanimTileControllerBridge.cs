/*
 * Animator state behaviour that reports entering its state, or its sub-state machine, to an
 * attached tile animation controller as a named animation state. A serializable payload supplies
 * that name, either a custom string or the description of a tile animation value.
 */
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Utils;
using UnityEngine;

namespace Raltero.Slots.Tiles.Animation
{
	public class MechanimTileControllerBridge : StateMachineBehaviour, IMechanimTileControllerBridge
	{
		public enum EventFireFrom {
			STATE,
			SUB_STATE_MACHINE,
		}

		[SerializeField]
		private EventFireFrom _fireEventFor = EventFireFrom.STATE;

		[SerializeField]
		private MechanimTileAnimationEventPayload animation;
		private TileAnimationController _controller;

		public void AttachAnimatorController(TileAnimationController controller)
		{
			_controller = controller;
		}

		public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
		{
			// Does nothing until a controller is attached, and fires only in the mode chosen in
			// the inspector, so one behaviour never reports the same entry twice.
			if (_fireEventFor == EventFireFrom.SUB_STATE_MACHINE && _controller != null) {
				_controller.SetState(animation.GetPayload( ));
			}
		}

		override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			if (_fireEventFor == EventFireFrom.STATE && _controller != null) {
				_controller.SetState(animation.GetPayload( ));
			}
		}
	}

	[System.Serializable]
	public class MechanimTileAnimationEventPayload
	{
		[SerializeField]
		private TileAnimation animation;
		[SerializeField]
		private bool useCustomAnimation;
		[SerializeField]
		private string customAnimation = "";
		public string GetPayload( )
		{
			return useCustomAnimation ? customAnimation : animation.GetEnumDescription( );
		}
	}
}
