/*
 * Builds rocket info for the current spin. It joins the rocketWild entry from the spin result's
 * game-specific values with the single rocket symbol found on the visible stopped tiles. HasRocket
 * is the guard, and GetRocketInfo throws when the entry is absent or when the screen holds
 * anything other than exactly one rocket.
 */
using Raltero.Slots.GameFeatures.Rocket.Data;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Services.SpinService.Parsers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Raltero.Slots.GameFeatures.Rocket.Models
{
	public class RocketDataProvider : IRocketDataProvider
	{
		/// <summary>
		/// Symbol id searched on the stopped tiles to find the rocket's cell.
		/// </summary>
		public static string RocketSymbolId = "RW";
		
		private ISpinDataProvider _spinDataProvider;
		private IVisibleStoppedTilesModel _visibleStoppedTilesModel;

		public RocketDataProvider(ISpinDataProvider spinDataProvider, IVisibleStoppedTilesModel visibleStoppedTilesModel)
		{
			_spinDataProvider = spinDataProvider;
			_visibleStoppedTilesModel = visibleStoppedTilesModel;
		}

		public RocketInfoVO GetRocketInfo()
		{
			if (!HasRocket())
			{
				// Callers must check HasRocket first; HasRocketCondition exposes that check to
				// sequences.
				throw new Exception("There should be rocket information in the current spin result by the time of calling this method.");
			}
			
			// The dictionary key is the enum member's name as text.
			Dictionary<string, object> rocketData = _spinDataProvider.CurrentSpinResult.GetGameSpecificValue<Dictionary<string, object>>(RocketWildEnum.rocketWild.ToString());
			
			RocketWildInfo rocketWildInfo = new RocketWildInfo
			{
				direction = ParserTypes.Basic<RocketDirection>(rocketData, "direction"),
				wilds = (rocketData["wilds"] as List<object>).Select(x =>
				{
					Dictionary<string, object> coordData = x as Dictionary<string, object>;
					// Convert.ToInt32 accepts whichever boxed numeric type the parser produced.
					return new RocketWildCoord(Convert.ToInt32(coordData["x"]), Convert.ToInt32(coordData["y"]));
				}).ToList()
			};

			var rocketCoords = _visibleStoppedTilesModel.GetCoordsForTilesWithSymbolID(RocketSymbolId);
			// Zero rockets or several rockets both throw.
			if (rocketCoords.Count != 1)
			{
				throw new Exception("There should be one rocket in the screen by the time of calling this method.");
			}
			
			int direction = (int)rocketWildInfo.direction;
			int rocketY = (int)rocketCoords[0].y;

			List<UnityEngine.Vector2> coords = rocketWildInfo.wilds.Select(x => new UnityEngine.Vector2(x.x, x.y)).ToList();
			// The rocket's own cell is appended last. Example: wilds (1,0) and (1,2) with the
			// rocket at (1,1) give [(1,0), (1,2), (1,1)] and RocketY 1.
			coords.Add(new UnityEngine.Vector2(rocketCoords[0].x, rocketCoords[0].y));

			return new RocketInfoVO(direction, coords, rocketY);
		}

		public bool HasRocket()
		{
			// No spin result or no game-specific values means no rocket.
			if (_spinDataProvider.CurrentSpinResult == null || _spinDataProvider.CurrentSpinResult.GameSpecificValues == null)
			{
				return false;
			}

			if (!_spinDataProvider.CurrentSpinResult.GameSpecificValues.ContainsKey(RocketWildEnum.rocketWild.ToString()))
			{
				return false;
			}

			// A present key holding null also counts as no rocket.
			return _spinDataProvider.CurrentSpinResult.GameSpecificValues[RocketWildEnum.rocketWild.ToString()] != null;
		}
	}
}
