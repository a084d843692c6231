/*
 * Carries one click: the spawn slot it targeted and its screen position, read by LaneMediator.
 */
using UnityEngine;

namespace com.norvedor.videobingo.meta.shooter
{
	public class ClickData
	{
		public SpawnId spawnId { get; private set; }

		public Vector2 location { get; private set; }

		public ClickData(SpawnId id, Vector2 vec)
		{
			this.spawnId = id;
			this.location = vec;
		}
	}

}
