/*
 * Data shapes for the rocket feature. RocketWildInfo and RocketWildCoord hold the parsed spin
 * data. RocketInfoVO holds the direction as an int, the affected cells and the rocket's row for
 * the views and tasks.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Rocket.Data
{
	public class RocketInfoVO
	{
		public int Direction { get; private set; }
		/// <summary>
		/// As filled by RocketDataProvider, this holds the wild cells followed by the rocket's own
		/// cell.
		/// </summary>
		public List<Vector2> WildCoords { get; private set; }
		public int RocketY { get; set; }

		public RocketInfoVO(int direction, List<Vector2> wildCoords, int y)
		{
			Direction = direction;
			WildCoords = wildCoords;
			RocketY = y;
		}
	}
	
	public class RocketWildInfo
	{
		public RocketDirection direction;
		public List<RocketWildCoord> wilds;
	}
	
	public class RocketWildCoord
	{
		public int x;
		public int y;

		public RocketWildCoord()
		{
		}

		public RocketWildCoord(int x, int y)
		{
			this.x = x;
			this.y = y;
		}
	}
}
