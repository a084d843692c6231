/*
 * Drives a tile's Animator from a queue of trigger names and reports finished or skipped
 * animations through the Completed event. Animate queues a name and only one trigger is pending at
 * a time; bridge behaviours on the Animator call SetState on state entry, which reports the
 * previous animation and, when the entered state is the pending trigger, starts the next queued
 * name. The Animator's initial layers and parameters are recorded at construction so Reset can
 * restore them when the tile is reused.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.Animation;
using Raltero.Slots.Tiles.Overrides;
using UnityEngine;
using UnityEngine.Events;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Utils;

namespace Raltero.Slots.Tiles.Animation
{
	public class TileAnimationController : ITileAnimator
	{
		public event Action<ITileView, string> Completed;
		protected string _currentAnimation = TileAnimationId.STOP;
		private string _currentTrigger;
		private Queue<string> _triggerQueue = new Queue<string>();
		private List<int> _resetStateHashes;
		private List<BoolParam> _resetBoolParams;
		private List<IntParam> _resetIntParams;
		private List<FloatParam> _resetFloatParams;
		protected ITileView _tileView;
		public Animator Animator { get; private set; }

		public TileAnimationController(ITileView tileView, Animator animator)
		{
			this.Animator = animator;
			// AlwaysAnimate keeps the Animator updating when the tile is off screen.
			animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
			_tileView = tileView;
			// Links every bridge behaviour on this Animator to this controller so their state
			// entries call SetState.
			foreach (var b in animator.GetBehaviours<MechanimTileControllerBridge>( )) {
				b.AttachAnimatorController(this);
			}
			CacheInitialState( );
		}
		
		/// <summary>
		/// Raises Completed with the current animation; the animator argument is not used.
		/// </summary>
		protected void FireCompleted(ITileView tileView, string animator)
		{
			if (Completed != null) {
				Completed(tileView, _currentAnimation);
			}
		}
		/// <summary>
		/// Records each layer's current state hash and every bool, int and float parameter value;
		/// triggers are left out because Reset clears them separately.
		/// </summary>
		private void CacheInitialState()
		{
			_resetStateHashes = new List<int>(Animator.layerCount);
			_resetBoolParams = new List<BoolParam>();
			_resetIntParams = new List<IntParam>();
			_resetFloatParams = new List<FloatParam>();

			for (int i = 0; i < Animator.layerCount; i++) {
				AnimatorStateInfo animatorStateInfo = Animator.GetCurrentAnimatorStateInfo(i);
				_resetStateHashes.Add(animatorStateInfo.nameHash);
			}

			for (int j = 0; j < Animator.parameterCount; j++) {
				AnimatorControllerParameter animatorControllerParameter = Animator.GetParameter(j);
				if (animatorControllerParameter.type == AnimatorControllerParameterType.Bool) {
					_resetBoolParams.Add(new BoolParam(animatorControllerParameter.nameHash, Animator.GetBool(animatorControllerParameter.nameHash)));
				}
				else if (animatorControllerParameter.type == AnimatorControllerParameterType.Int) {
					_resetIntParams.Add(new IntParam(animatorControllerParameter.nameHash, Animator.GetInteger(animatorControllerParameter.nameHash)));
				}
				else if (animatorControllerParameter.type == AnimatorControllerParameterType.Float) {
					_resetFloatParams.Add(new FloatParam(animatorControllerParameter.nameHash, Animator.GetFloat(animatorControllerParameter.nameHash)));
				}
			}
		}

		public void SetState(string newState)
		{
			if (_currentAnimation == newState) return;
			string prevAnimation = _currentAnimation;
			_currentAnimation = newState;
			if (Completed != null) {
				Completed(_tileView, prevAnimation);
			}
			// Only the triggered state releases the queue: with B pending, entering A reports the
			// old state but keeps waiting until B is entered.
			if (_currentTrigger == newState) {
				_currentTrigger = null;
				triggerNextAnimation();
			}
		}

		public void Animate(TileAnimation animationName)
		{
			Animate(animationName.GetEnumDescription());
		}

		/// <summary>
		/// Queues the name and starts it at once unless a trigger is already pending.
		/// </summary>
		public void Animate(string animation)
		{
			_triggerQueue.Enqueue(animation);
			triggerNextAnimation( );
		}

		/// <summary>
		/// Drops the pending trigger without reporting it, so the next Animate or Disable call can
		/// start a queued name.
		/// </summary>
		public void ForgetCurrentAnimation()
		{
			_currentTrigger = null;
		}

		/// <summary>
		/// Starts at most one queued name, recursing past names it can settle at once. Example:
		/// queue [A, B] with A current and B a valid trigger; A is dropped silently, B is set and
		/// becomes pending.
		/// </summary>
		private void triggerNextAnimation()
		{
			if (_currentTrigger != null) {
				return;
			}

			if (_triggerQueue.Count == 0) {
				return;
			}
			
			string triggerName = _triggerQueue.Dequeue();
			
			if (triggerName != _currentAnimation)
			{
				// A disabled Animator or a missing trigger would never enter the state, so the
				// name is reported as completed at once instead of blocking the queue.
				if (Animator != null && Animator.enabled && AnimationUtils.AnimatorHasTrigger(Animator, triggerName))
				{
					_currentTrigger = triggerName;
					Animator.SetTrigger(_currentTrigger);
				}
				else
				{
					if (Completed != null)
					{
						Completed(_tileView, triggerName);
					}
					triggerNextAnimation();
				}
			}
			else
			{
				triggerNextAnimation();
			}
		}

		public void BackToIdle()
		{
			// Goes through the normal queue, so it waits behind any pending trigger.
			Animate(TileAnimationId.STOP);
		}

		public void Enable()
		{
			Animator.enabled = true;
			foreach (var b in Animator.GetBehaviours<MechanimTileControllerBridge>( )) {
				b.AttachAnimatorController(this);
			}
		}

		public void Disable()
		{
			Animator.enabled = false;
			// The pending trigger can no longer be entered, so it is reported as completed too.
			string pendingTrigger = _currentTrigger;
			_currentTrigger = null;
			if (pendingTrigger != null && Completed != null) {
				Completed(_tileView, pendingTrigger);
			}
			// With the Animator off, each remaining queued name is then reported as completed in
			// turn.
			triggerNextAnimation();
		}

		/// <summary>
		/// Restores the initial animation state for reuse: the queue and pending trigger are
		/// cleared without any Completed event, then triggers, parameters and each layer's recorded
		/// state are restored.
		/// </summary>
		public void Reset()
		{
			this._triggerQueue.Clear();
			this._currentTrigger = null;
			this._currentAnimation = TileAnimationId.STOP;

			AnimationUtils.ResetAllTriggers(Animator);

			for (int i = 0; i < _resetBoolParams.Count; i++) {
				Animator.SetBool(_resetBoolParams[i].id, _resetBoolParams[i].value);
			}
			for (int j = 0; j < _resetIntParams.Count; j++) {
				Animator.SetInteger(_resetIntParams[j].id, _resetIntParams[j].value);
			}
			for (int k = 0; k < _resetFloatParams.Count; k++) {
				Animator.SetFloat(_resetFloatParams[k].id, _resetFloatParams[k].value);
			}
			for (int l = 0; l < _resetStateHashes.Count; l++) {
				Animator.Play(_resetStateHashes[l], l, 0f);
			}

		}

		private struct BoolParam
		{
			public readonly int id;
			public readonly bool value;

			public BoolParam(int id, bool value)
			{
				this.id = id;
				this.value = value;
			}
		}

		private struct IntParam
		{
			public readonly int id;
			public readonly int value;

			public IntParam(int id, int value)
			{
				this.id = id;
				this.value = value;
			}
		}

		private struct FloatParam
		{
			public readonly int id;
			public readonly float value;

			public FloatParam(int id, float value)
			{
				this.id = id;
				this.value = value;
			}
		}
	}
}
