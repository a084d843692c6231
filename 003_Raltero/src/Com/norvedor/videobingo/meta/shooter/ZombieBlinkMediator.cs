/*
 * Moves a blink zombie through a repeating cycle of pop in, stay, pop out and hide, one state at a
 * time. Each state sets _busy and starts a tween or delayed call whose callback clears it.
 * UpdateMovement starts the next state only while _busy is false. The zombie starts _startH below
 * its spawn point, rises by _startH at a random x between the lane markers, and then sinks back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.shooter
{
	public class ZombieBlinkMediator : ZombieMediator
	{
		private ZombieBlinkView _view;
		[Inject]
		public ZombieBlinkView view
		{
			get
			{
				return _view;
			}
			set
			{
				_view = value;
				base.view = _view;
			}
		}
		
		//attributes start

		//attributes end

		private enum State { POPIN = 0, POPOUT, STAY, HIDE }
		/// <summary>
		/// Order of the states; _stateId indexes it and wraps around, so POPIN follows HIDE.
		/// </summary>
		private State[] _stateTransSeq = new State[] { State.POPIN, State.STAY, State.POPOUT, State.HIDE };
		private Dictionary<State, Action> _stateHandlers;
		
		private int _stateId;
		private bool _busy;
		private float _startH;
		private int _currTweenId;
		
		public override void OnInit()
		{
			base.OnInit();
			
			_stateHandlers = new Dictionary<State, Action>
			{				
				{ State.POPIN, DoPopin },
				{ State.POPOUT, DoPopout },
				{ State.STAY, DoStay },
				{ State.HIDE, DoHide },
			};

			_stateId = -1;
			_currTweenId = -1;
			_busy = false;

			// The rise and fall distance is five times the view's rect height.
			_startH = view.gameObject.GetComponent<RectTransform>().rect.height*5;
		}
		
		protected override void InitZombie()
		{
			base.InitZombie();
			
			// Reset on each spawn so the first transition lands on POPIN: -1 + 1 = 0, then 1, 2,
			// 3, and (3 + 1) % 4 = 0.
			_stateId = -1;
			_currTweenId = -1;
			_busy = false;

			Vector3 startLocalPos = transform.localPosition;
			startLocalPos.y -= _startH;
			transform.localPosition = startLocalPos;
		}

		protected override void UpdateMovement()
		{
			if (!_busy)
			{
				DoTransition();
			}
		}

		protected override void CancelUpdateMovement()
		{
			if (_currTweenId > -1)
			{
				// Cancelling with callOnComplete false skips the callback, so _busy stays true and
				// no new state starts until InitZombie resets it.
				LeanTween.cancel(_currTweenId, false);
				_busy = true;
			}
			
			base.CancelUpdateMovement();
		}

		private void DoTransition()
		{
			_stateId = ++_stateId%_stateTransSeq.Length;

			_stateHandlers[_stateTransSeq[_stateId]]();
		}

		private void DoPopin()
		{
			_busy = true;

			float padding = 0.4f;
			// Picks a random world x inside the markers, inset by 0.4 on each side, and turns it
			// into the parent's local x; the zombie's y and z are kept.
			float posx = (float)MetaUtility.RandDoubleInRange(view._LeftEndMarker.position.x + padding, view._RightEndMarker.position.x - padding);
			Vector3 convertedPos = new Vector3(posx, 0, 0);
			convertedPos = transform.parent.InverseTransformPoint(convertedPos);

			Vector3 newPos = transform.localPosition;
			newPos.x = convertedPos.x;
			transform.localPosition = newPos;

			Vector3 newLocalPos = newPos;
			newLocalPos.y += _startH;

			_currTweenId = LeanTween.moveLocal(view.gameObject, newLocalPos, 0.7f).setOnComplete(() =>
			{
				_busy = false;
				_currTweenId = -1;
			}).setEase(LeanTweenType.easeSpring).id;
		}

		private void DoPopout()
		{
			_busy = true;
			
			Vector3 localPos = transform.localPosition;
			localPos.y -= _startH;

			_currTweenId = LeanTween.moveLocal(view.gameObject, localPos, 0.7f).setOnComplete(() =>
			{
				_busy = false;
				_currTweenId = -1;
			}).setEase(LeanTweenType.easeSpring).id;
		}

		private void DoStay()
		{
			_busy = true;
			
			// Stay and hide only wait a random 1 to 2 seconds.
			_currTweenId = LeanTween.delayedCall((float)MetaUtility.RandDoubleInRange(1, 2), () =>
			{
				_busy = false;
				_currTweenId = -1;
			}).id;
		}

		private void DoHide()
		{
			_busy = true;
			
			_currTweenId = LeanTween.delayedCall((float)MetaUtility.RandDoubleInRange(1, 2), () =>
			{
				_busy = false;
				_currTweenId = -1;
			}).id;
		}
	}
}
