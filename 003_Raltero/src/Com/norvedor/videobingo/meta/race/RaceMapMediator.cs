/*
 * Forwards three signals to RaceMapView. A new level sets totalCell from the track column count
 * and recomputes the scroll ratios, map movement scrolls toward the trailing NPC, and collection
 * completion hides the track meter.
 */
using Zenject;
using System;

namespace com.norvedor.videobingo.meta.race
{
	public class RaceMapMediator : VBSceneMediator
	{
		private RaceMapView _view;
		[Inject]
		public MapMovementSignal mapMovemntSignal;

		[Inject]
		public RaceMapView view { get { return _view; } set { _view = value; base.view = _view; } }
		[Inject]
		public OnLoadNewLevelSignal onLoadNewLevelSignal { get; set; }
		[Inject]
		public MetaRaceModel metaRaceModel { get; set; }
		[Inject]
		public OnTLCCompleteSignal onTLCCompleteSignal { get; set; }

		public override void OnInit ()
		{
			base.OnInit ();

			//Initialize View
			view.InitView ();

			mapMovemntSignal.AddListener (MapMovement);
			onLoadNewLevelSignal.AddListener (OnLoadNewLevel);
			onTLCCompleteSignal.AddListener (OnTLCComplete);
		}

		public void OnTLCComplete()
		{
			if (view.trackMeter != null) {
				view.trackMeter.SetActive (false);
			}
		}

		public void OnLoadNewLevel()
		{
			// Must run before MapMovement, since MoveMapToCell relies on the cell counts and
			// ratios computed here.
			view.totalCell = metaRaceModel.currentLevelInfo.trackCol;
			view.SetScrollRatio ();
		}

		public void MapMovement()
		{
			view.MoveMapToCell ();
		}

		public override void Cleanup ()
		{
			try {
				mapMovemntSignal.RemoveListener (MapMovement);
				onLoadNewLevelSignal.RemoveListener (OnLoadNewLevel);
				onTLCCompleteSignal.RemoveListener (OnTLCComplete);

			} catch (Exception e) {
				VBLog.LogHandledException (new LogException (
					$"[RaceMapMediator]: Cleanup: Error", e));
			} finally {
				base.Cleanup ();
			}
		}
	}
}
