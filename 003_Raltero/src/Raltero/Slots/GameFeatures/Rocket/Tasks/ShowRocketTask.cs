/*
 * Shows the rocket for the current spin. It instantiates the rocket prefab and registers the
 * rocket's own tile views at the wild cells in the linked tiles model. It then plays the rocket
 * with the spin's rocket info. When the rocket finishes, it hides the reel tiles at those cells
 * and completes. FadeAndRemoveRocketTask later reverses both the hiding and the linked tiles.
 */
using Raltero.Slots.Animation;
using Raltero.Slots.GameFeatures.Rocket.Installers;
using Raltero.Slots.GameFeatures.Rocket.View;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.Refactoring.WinningCombinations.Model;
using Raltero.Slots.WinPresentation.Features.WinLines;
using Raltero.Slots.WinPresentation.Features.WinLines.Presentation;
using Raltero.Slots.GameFeatures.Rocket.Models;
using Zenject;
using Raltero.Slots.GameFeatures.Rocket.Data;
using Raltero.Slots.Tiles.Factories;
using System.Linq;
using System.Collections.ObjectModel;
using Raltero.Slots.WinPresentation.Features.WinLines.LinkedTiles;
using Raltero.Slots.Reels.Models;

namespace Raltero.Slots.GameFeatures.Rocket.Tasks
{
	[SPKTask("ShowRocket")]
	public class ShowRocketTask : AbstractTask
	{
		private readonly RocketConfiguration _rocketConfiguration;
		private readonly IInstantiator _instantiator;
		private readonly IRocketDataProvider _rocketDataProvider;
		private readonly ILinkedTilesModel _linkedTilesModel;
		private readonly IVisibleStoppedTilesModel _visibleTilesInfoModel;

		public ShowRocketTask(RocketConfiguration rocketConfiguration, IInstantiator instantiator, IRocketDataProvider rocketDataProvider, ILinkedTilesModel linkedTilesModel, IVisibleStoppedTilesModel visibleStoppedTilesModel)
		{
			_rocketConfiguration = rocketConfiguration;
			_instantiator = instantiator;
			_rocketDataProvider = rocketDataProvider;
			_linkedTilesModel = linkedTilesModel;
			_visibleTilesInfoModel = visibleStoppedTilesModel;
		}

		public override void Execute()
		{
			// RocketView must sit on the prefab's root object, since GetComponent only looks
			// there.
			RocketView rocketView = _instantiator.InstantiatePrefab(_rocketConfiguration.RocketGameObject).GetComponent<RocketView>();
			// Subscribing before Show catches a completion raised during Show.
			rocketView.Completed += OnRocketCompleted;

			RocketInfoVO rocketData = _rocketDataProvider.GetRocketInfo();
			// Only rocket tiles whose coordinate appears in WildCoords are linked; that list
			// includes the rocket's own cell.
			foreach (RocketWildTile rocketWildTile in rocketView.GetRocketWildTiles().Where(x => rocketData.WildCoords.Contains(x.coord)))
			{
				_linkedTilesModel.AddTile(rocketWildTile.TileView, rocketWildTile.coord);
			}

			rocketView.Show(rocketData);
		}

		private void OnRocketCompleted()
		{
			// Rocket info is read again here, so rocket data must still be present in the spin
			// result when the rocket finishes.
			ReadOnlyCollection<Tiles.ITileView> tileViews = _visibleTilesInfoModel.GetTilesForCoords(_rocketDataProvider.GetRocketInfo().WildCoords.ToArray()).AsReadOnly();
			foreach (Tiles.ITileView tile in tileViews)
			{
				if (tile.TileAnimator.Animator.AnimatorHasParameter(TileAnimationId.HIDE_BOOL))
				{
					// FadeAndRemoveRocketTask sets this flag back to false on the same cells.
					tile.TileAnimator.Animator.SetBool(TileAnimationId.HIDE_BOOL, true);
				}
			}
			Complete();
		}
	}
}
