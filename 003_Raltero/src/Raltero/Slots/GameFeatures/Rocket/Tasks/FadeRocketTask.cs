/*
 * Sequence pieces for ending the rocket feature. FadeAndRemoveRocketTask unhides the reel tiles
 * that ShowRocketTask hid, clears the linked tiles and asks the rocket PM to fade. It completes
 * when the PM reports the fade is done. HasRocketCondition lets sequences branch on whether the
 * current spin has rocket data.
 */
using Raltero.Slots.Animation;
using Raltero.Slots.GameFeatures.Rocket.View;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.GameFeatures.Rocket.Models;
using Raltero.Slots.GameFeatures.Rocket.Data;
using System.Collections.ObjectModel;
using Raltero.Slots.WinPresentation.Features.WinLines.LinkedTiles;
using Raltero.Slots.Reels.Models;

namespace Raltero.Slots.GameFeatures.Rocket.Tasks
{
	[SPKTask("FadeAndRemoveRocket")]
	public class FadeAndRemoveRocketTask : AbstractTask
	{
		private readonly IRocketExecutor _rocketPm;
		private readonly ILinkedTilesModel _linkedTilesModel;
		private readonly IVisibleStoppedTilesModel _visibleStoppedTilesModel;
		private readonly IRocketDataProvider _rocketDataProvider;

		public FadeAndRemoveRocketTask(IRocketExecutor rocketPm, ILinkedTilesModel linkedTilesModel, IVisibleStoppedTilesModel visibleStoppedTilesModel, IRocketDataProvider rocketDataProvider)
		{
			_rocketPm = rocketPm;
			_linkedTilesModel = linkedTilesModel;
			_visibleStoppedTilesModel = visibleStoppedTilesModel;
			_rocketDataProvider = rocketDataProvider;
		}

		public override void Execute()
		{
			// Runs first because GetRocketInfo throws once rocket data is gone from the spin
			// result.
			RestoreVisibilityOfTilesUnderRocket();
			_linkedTilesModel.Clear();

			// Subscribing before the request catches a fade that completes during the call.
			_rocketPm.RocketFadeCompleted += OnRocketFadeCompleted;
			_rocketPm.RequestFade();
		}

		private void OnRocketFadeCompleted()
		{
			// Unsubscribing keeps a later fade from completing this task again.
			_rocketPm.RocketFadeCompleted -= OnRocketFadeCompleted;
			Complete();
		}

		/// <summary>
		/// Undoes ShowRocketTask, which set HIDE_BOOL to true on these same cells.
		/// </summary>
		private void RestoreVisibilityOfTilesUnderRocket()
		{
			RocketInfoVO rocketInfoVo = _rocketDataProvider.GetRocketInfo();
			ReadOnlyCollection<Tiles.ITileView> tileViews = _visibleStoppedTilesModel.GetTilesForCoords(rocketInfoVo.WildCoords.ToArray()).AsReadOnly();
			foreach (Tiles.ITileView tile in tileViews)
			{
				// Tiles whose animator lacks the parameter are skipped.
				if (tile.TileAnimator.Animator.AnimatorHasParameter(TileAnimationId.HIDE_BOOL))
				{
					tile.TileAnimator.Animator.SetBool(TileAnimationId.HIDE_BOOL, false);
				}
			}
		}
	}

	[SPKCondition("HasRocket")]
	public class HasRocketCondition : ICondition
	{
		private readonly IRocketDataProvider _rocketDataProvider;

		public HasRocketCondition(IRocketDataProvider rocketDataProvider)
		{
			_rocketDataProvider = rocketDataProvider;
		}

		public bool isMet()
		{
			return _rocketDataProvider.HasRocket();
		}
	}
}
