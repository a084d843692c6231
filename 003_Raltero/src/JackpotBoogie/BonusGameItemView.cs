/*
 * A selectable bonus game item that, when ready and not blocked, queues its eventType with itself
 * once, and can be reset to a blank, unpressed state.
 */
using UnityEngine;

namespace JackpotBoogie
{
	public class BonusGameItemView : SelectableView
	{
		private Vector3 startPosition;
		public SelectedEvents eventType = SelectedEvents.GiftSelected;
		public EasyFontTextMesh displayTxt;

		public bool isReady;

		private bool _isPressed;
		private Animator _animator;
		private BonusGameView _parentView;

		public BonusGameItemView()
		{
			// Reset later sets isReady to false, so after a reset the owner has to ready it again.
			isReady = true;
		}

		public enum SelectedEvents
		{
			GiftSelected = 1,
			BalloonSelected = 2,
			DJSelected = 3,
			FoulItemSelected = 4,
		}

		public void Start()
		{
			// Captured so Reset can restore the text's local position.
			startPosition = displayTxt.transform.localPosition;
			_parentView = gameObject.GetComponentInParent<BonusGameView>();
			_animator = gameObject.GetComponent<Animator>();
		}

		public void OnMouseDown()
		{
			OnPress();
		}

		protected override void OnPress()
		{
			// A press is ignored when the item is not ready, is already pressed, or the parent
			// BonusGameView is busy.
			if (isReady && !_isPressed && !_parentView.busy)
			{
				// Stays set until Reset, so a second press does nothing.
				_isPressed = true;
				
				EventManagerTyped.Queue(eventType, this);
				if (_animator != null)
					_animator.SetTrigger("ACTIVE");
			}
		}

		public void Disable()
		{
			if (_animator != null)
				_animator.SetTrigger("DISABLED");
		}

		public void Reset()
		{
			if (_animator != null)
				_animator.SetTrigger("STATIC");
			_isPressed = false;
			isReady = false;
			displayTxt.Text = "";
			displayTxt.FontColorTop = Color.white;
			displayTxt.FontColorBottom = Color.white;
			displayTxt.OutlineColor = new Color(0.79f,0.0f,0.91f);
			displayTxt.transform.localPosition = startPosition;
		}
	}
}
