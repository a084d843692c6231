/*
 * Drives the stepper reels through a view that is handed in by InitView. The presenter holds the
 * reel model and the spin data provider, and tracks spin state in three flags. A spin runs Init
 * once, then Start, then RequestStop with the result's reel stops. The view later calls
 * NotifySpinCompleted, which clears the flags and raises Completed. A quick stop asked for before
 * the stop phase is stored and applied inside RequestStop. Separately, each SpinDataUpdated from
 * the provider pushes the current result's reel stops to the view so it can register the visible
 * tiles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Providers;
using Raltero.Slots.Reels.Stepper.Views;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.Tiles;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Reels.Stepper
{
public class ReelsContainerStepperPresenter : IReelsContainerStepperPresenter
{
	public event Action Completed;
	public event Action ReelsRegistered;
	public event Action QuickStopRequested;
	/// <summary>
	/// Start resets this to false and SetReelsPrecog sets it, so callers can tell whether a precog
	/// spin type was chosen for the current spin.
	/// </summary>
	public bool PrecogIsDecided { get; private set; }
	public bool AnticipationIsDecided { get; private set; }

	private IReelsContainerStepperView _reelsContainerStepperView;
	private readonly IReelsModel _reelsModel;
	private readonly ISpinDataProvider _spinDataProvider;

	/// <summary>
	/// _isSpinning is set by Start and cleared on completion. _isStopping marks that RequestStop
	/// has sent the stop to the view. _isQuickStopRequested holds a quick stop that could not be
	/// applied yet.
	/// </summary>
	private bool _isSpinning;
	private bool _isStopping;
	private bool _isQuickStopRequested;
	private int[] _reelStops;

	public ReelsContainerStepperPresenter(IReelsModel reelsModel, ISpinDataProvider spinDataProvider)
	{
		_reelsModel = reelsModel;
		_spinDataProvider = spinDataProvider;
		// Kept for the presenter's lifetime, and Dispose removes it. The handler dereferences the
		// view, so the view must be set before the provider raises this event.
		_spinDataProvider.SpinDataUpdated += UpdateVisibleTiles;
	}

	#region IReelTilesProvider

	public void ClearTiles()
	{
	}

	#endregion

	#region IReelsContainerStepper

	public void InitView(IReelsContainerStepperView reelsContainerStepperView)
	{
		_reelsContainerStepperView = reelsContainerStepperView;
	}

	public void NotifySpinCompleted()
	{
		_isSpinning = false;
		_isStopping = false;
		_isQuickStopRequested = false;

		Completed?.Invoke();
	}

	public void SetReelsPrecog(int precogValue, bool skippable)
	{
		PrecogIsDecided = true;
		_reelsContainerStepperView.SetSpinType(precogValue, skippable);
	}

	public void SetReelsAnticipation(int anticipationValue, float anticipationType, bool skippable)
	{
		AnticipationIsDecided = true;
		_reelsContainerStepperView.SetReelsAnticipation(anticipationType);
		_reelsContainerStepperView.SetSpinType(anticipationValue, skippable);
	}
	
	public void SetReelsNudge(float nudgeType)
	{
		_reelsContainerStepperView.SetReelsNudge(nudgeType);
	}

	public void Init()
	{
		// Needs InitView first: it builds each reel's tiles from the grid set and rotates the
		// reels to the model's initial stops.
		_reelsContainerStepperView.Populate(_reelsModel.GetReelGridSet());
		_reelsContainerStepperView.SetReelStops(_reelsModel.GetInitialReelStops().ToArray(), _reelsModel.GetReelGridSet());

		_isSpinning = false;
		_isStopping = false;
		_isQuickStopRequested = false;
	}

	public void Start()
	{
		// Both decision flags start false on every spin, so only calls made during this spin set
		// them.
		PrecogIsDecided = false;
		AnticipationIsDecided = false;
		_isSpinning = true;
		_isStopping = false;
		_isQuickStopRequested = false;
		_reelsContainerStepperView.Spin();
	}

	public void RequestStop(SpinResultVO spinResult)
	{
		// Ignored when no spin is running, so a stop that arrives before Start or after completion
		// does nothing.
		if(_isSpinning)
		{
			_reelStops = spinResult.ReelStops;
			_reelsContainerStepperView.SetReelStops(_reelStops, _reelsModel.GetReelGridSet());
			_reelsContainerStepperView.Stop();

			// Applies a quick stop that RequestQuickStop stored earlier, after the regular stop
			// has been sent.
			if(_isQuickStopRequested)
			{
				_reelsContainerStepperView.QuickStop();
			}

			_isStopping = true;
		}
	}

	public void RequestQuickStop()
	{
		// The view is stopped at once only during the stop phase. In any other state, including a
		// second request while stopping, the request is stored for RequestStop. QuickStopRequested
		// fires either way.
		if(_isSpinning && _isStopping && !_isQuickStopRequested)
		{
			_reelsContainerStepperView.QuickStop();
		}
		else
		{
			_isQuickStopRequested = true;
		}

		QuickStopRequested?.Invoke();
	}
	
	public void ForceReelStops(int[] reelStops)
	{
		//ReelsContainerStepper is controlled by _spinDataProvider
		UnityEngine.Debug.LogError("ReelsContainerStepperPresenter.ForceReelStops(int[] reelStops) reelStops) not Imlemented");
	}

	public void RestoreTilesModel(int[] reelStops)
	{
		//ReelsContainerStepper is controlled by _spinDataProvider
		UnityEngine.Debug.LogError("ReelsContainerStepperPresenter.RestoreTilesModel(int[] reelStops) not Imlemented");
	}

	public bool IsSpinning()
	{
		return _isSpinning;
	}

	public bool IsQuickStopRequested()
	{
		return _isQuickStopRequested;
	}

	public List<ITileView> GetTilesOnReel(int reelIndex)
	{
		return _reelsContainerStepperView.GetTilesOnReel(reelIndex);
	}
	
	public List<ITileView> GetTilesOnReelBySymbolId(int reelIndex, string symbolId)
	{
		// Filters the reel's full tile list, not only the visible tiles, by exact symbol id.
		return _reelsContainerStepperView.GetTilesOnReel(reelIndex).Where(x => x.SymbolId == symbolId).ToList();
	}

	#endregion

	public void Dispose()
	{
		_spinDataProvider.SpinDataUpdated -= UpdateVisibleTiles;

		Completed = null;
		QuickStopRequested = null;
	}

	private void UpdateVisibleTiles()
	{
		// Uses the provider's current result, not the stops passed to RequestStop.
		_reelsContainerStepperView.UpdateVisibleTiles(_spinDataProvider.CurrentSpinResult.ReelStops);
	}
}
}
