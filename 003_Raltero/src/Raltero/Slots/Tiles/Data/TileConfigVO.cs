/*
 * Serializable tile width and height, exposed read-only through the tile config interface; both
 * default to 1 when built in code.
 */
using System;
using Raltero.Slots.Debug;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Utils;
using UnityEngine;
using UnityEngine.Serialization;

namespace Raltero.Slots.Tiles.Data
{
	[Serializable]
	public class TileConfigVO : ITileConfig
	{
		[SerializeField]
		private float tileWidth;
		[SerializeField]
		private float tileHeight;

		public float TileWidth
		{
			get => tileWidth;
		}

		public float TileHeight
		{
			get => tileHeight;
		}

		public TileConfigVO(float tileWidth = 1, float tileHeight = 1)
		{
			this.tileWidth = tileWidth;
			this.tileHeight = tileHeight;
		}
	}
}
