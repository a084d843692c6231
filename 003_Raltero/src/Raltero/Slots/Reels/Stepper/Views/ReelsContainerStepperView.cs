/*
 * Scene view for the stepper reels. It owns the ReelStepperView array and drives a shared Animator
 * through the main stepper animator presenter, using the SpinType, BoolSpin, TriggerStop,
 * TriggerInstantStop, Anticipation and Nudge parameters. Init hands the view to the reel presenter
 * and subscribes to the animator's spin-complete state; if the animator isn't ready, it waits for
 * OnAnimatorInitialized. Entering that state calls NotifySpinCompleted. Skippable spin types hook
 * a full-screen touch recognizer so that a tap fires an instant stop. The view also maps reel
 * stops to tile views and registers them in the visible-stopped-tiles model.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.MainAnimator.Stepper;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Tiles;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Reels.Stepper.Views
{
public class ReelsContainerStepperView : MonoBehaviour, IReelsContainerStepperView
{
	[SerializeField] private ReelStepperView[] reels;
	private IReelsContainerStepperPresenter _reelsContainerStepperPresenter;
	private IMainStepperAnimatorPresenter _mainStepperAnimatorPresenter;
	private IVisibleStoppedTilesModel _visibleStoppedTilesModel;

	private TKAnyTouchRecognizer _recognizer;
	
	private int _spinType;

	[Inject]
	public void Init(IReelsContainerStepperPresenter reelsContainerStepperPresenter, IMainStepperAnimatorPresenter mainStepperAnimatorPresenter, IVisibleStoppedTilesModel visibleStoppedTilesModel)
	{
		_reelsContainerStepperPresenter = reelsContainerStepperPresenter;
		_mainStepperAnimatorPresenter = mainStepperAnimatorPresenter;
		_visibleStoppedTilesModel = visibleStoppedTilesModel;

		_reelsContainerStepperPresenter.InitView(this);

		if (_mainStepperAnimatorPresenter.IsReady)
		{
			SubscribeToEvents();
		}
		else
		{
			_mainStepperAnimatorPresenter.OnAnimatorInitialized += SubscribeToEventsLater;
		}
	}

	private void Start()
	{
		// The recognizer covers the screen size at Start time. Its handler is attached only when
		// SetSpinType is called with skippable set.
		_recognizer = new TKAnyTouchRecognizer(new TKRect(0, 0, Screen.width, Screen.height));
		TouchKit.addGestureRecognizer(_recognizer);
	}

	public void Populate(ReelSymbolsProvider[] reelSymbolProviders)
	{
		// Indexed by provider, so reels needs at least as many entries as there are providers.
		for (var i = 0; i < reelSymbolProviders.Length; i++)
		{
			reels[i].Populate(reelSymbolProviders[i]);
		}
	}

	public void UpdateVisibleTiles(int[] reelStops)
	{
		for (var reelIndex = 0; reelIndex < reelStops.Length; reelIndex++)
		{
			var reelView = reels[reelIndex];
			var stopIndex = reelStops[reelIndex];
			var stopTiles = CalculateStopTilesForReel(reelView, stopIndex);

			// The tiles showing at this stop are registered under the reel's index.
			_visibleStoppedTilesModel.RegisterReelInStopPosition(reelIndex, stopTiles);
		}
	}

	public void SetReelStops(int[] reelStops, ReelSymbolsProvider[] reelSymbolProviders)
	{
		for (var i = 0; i < reelStops.Length; i++)
		{
			var reel = reels[i];
			var stopIndex = reelStops[i];
			reel.SetRotation(stopIndex, reelSymbolProviders[i].Size);
		}
	}

	private ITileView[] CalculateStopTilesForReel(ReelStepperView reelView, int stopIndex)
	{
		// Picks TileCount tiles, starting StopPosition rows before the stop index and wrapping
		// around the reel. Example: 20 tiles, TileCount 3, StopPosition 1 and stop 0 give indexes
		// 19, 0 and 1. A null slot in AllTiles is retried one index further, up to Count+1
		// attempts. If every attempt is null, the entry stays null.
		ITileView[] stopTiles = new ITileView[reelView.TileCount];
		for (var i = 0; i < reelView.TileCount; i++)
		{
			var retryCount = 0;
			ITileView stoppedSymbol = null;

			while (stoppedSymbol == null && retryCount <= reelView.AllTiles.Count)
			{
				var targetIndex = CalculateTileIndex(i, stopIndex, reelView.StopPosition, retryCount, reelView.AllTiles.Count);
				stoppedSymbol = reelView.AllTiles[targetIndex];

				retryCount++;
			}

			stopTiles[i] = stoppedSymbol;
		}

		return stopTiles;
	}

	private int CalculateTileIndex(int tileIndex, int stopIndex, int stopOffset, int count, int totalTiles)
	{
		// Wraps by adding or subtracting totalTiles once, so the result is in range only when the
		// raw value is less than one reel length outside it.
		var result = tileIndex + stopIndex - stopOffset + count;
		if (result < 0)
		{
			return totalTiles + result;
		}

		if (result >= totalTiles)
		{
			return result - totalTiles;
		}

		return result;
	}

	public void Spin()
	{
		// Resets the type so Stop can tell whether precog or anticipation set one during this
		// spin.
		_spinType = 0;
		_mainStepperAnimatorPresenter.Animator.Component.SetBool("TriggerStop", false);
		_mainStepperAnimatorPresenter.Animator.Component.SetBool("BoolSpin", true);
	}

	public void Stop()
	{
		// When no type was chosen, falls back to type 1 before clearing BoolSpin.
		if(_spinType == 0)
		{
			SetSpinType(1);
		}

		_mainStepperAnimatorPresenter.Animator.Component.SetBool("BoolSpin", false);
	}

	public void QuickStop()
	{
		_mainStepperAnimatorPresenter.Animator.Component.SetBool("TriggerStop", true);
	}

	public void SetSpinType(int type, bool skippable = false)
	{
		// Each skippable call adds the tap handler again.
		if(skippable)
		{
			AddGestureRecognizerEvent();
		}

		_spinType = type;
		_mainStepperAnimatorPresenter.Animator.Component.SetInteger("SpinType", type);
	}

	public void SetReelsAnticipation(float anticipationType)
	{
		_mainStepperAnimatorPresenter.Animator.Component.SetFloat("Anticipation", anticipationType);
	}
	
	public void SetReelsNudge(float nudgeType)
	{
		_mainStepperAnimatorPresenter.Animator.Component.SetFloat("Nudge", nudgeType);
	}
	
	public List<ITileView> GetTilesOnReel(int reelIndex)
	{
		return reels[reelIndex].AllTiles;
	}

	private void OnTouchScreen(TKAnyTouchRecognizer obj)
	{
		// A tap fires the instant stop once, then detaches the handler so later taps do nothing.
		_mainStepperAnimatorPresenter.Animator.Component.SetTrigger("TriggerInstantStop");
		RemoveGestureRecognizerEvent();
	}

	private void OnSpinCompleted()
	{
		// Detaches the tap handler in case the spin ended without a tap, then lets the presenter
		// reset its flags.
		RemoveGestureRecognizerEvent();
		_reelsContainerStepperPresenter.NotifySpinCompleted();
	}

	private void SubscribeToEvents()
	{
		_mainStepperAnimatorPresenter.Animator.SpinCompleteStateEnter += OnSpinCompleted;
	}

	private void SubscribeToEventsLater()
	{
		// Unsubscribes itself first, so a later initialization event can't subscribe
		// OnSpinCompleted a second time.
		_mainStepperAnimatorPresenter.OnAnimatorInitialized -= SubscribeToEventsLater;
		SubscribeToEvents();
	}

	private void OnDestroy()
	{
		_mainStepperAnimatorPresenter.Animator.SpinCompleteStateEnter -= OnSpinCompleted;
		RemoveGestureRecognizerEvent();
	}

	private void AddGestureRecognizerEvent()
	{
		_recognizer.onEnteredEvent += OnTouchScreen;
	}

	private void RemoveGestureRecognizerEvent()
	{
		_recognizer.onEnteredEvent -= OnTouchScreen;
	}
}
}
