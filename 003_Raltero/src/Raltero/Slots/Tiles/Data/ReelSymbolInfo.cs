/*
 * Scene component carrying a symbol's reel info and drawing its footprint as a yellow gizmo,
 * scaled by the height multiplier.
 */
using System.Collections.Generic;
using Raltero.Slots.Debug;
using UnityEngine;

namespace Raltero.Slots.Tiles.Data
{
	public class ReelSymbolInfo : MonoBehaviour
	{
		public ReelSymbolInfoVO info;
		public float TileWidthReference = 2.74f;
		public float TileHeightReference = 1.78f;

		private void OnDrawGizmos()
		{
			Gizmos.color = Color.yellow;
			// The origin is offset by half the width and half the scaled height; with multiplier 2
			// the height is 3.56 and the vertical offset 1.78.
			GizmoUtils.drawRect(transform.position.x - TileWidthReference * 0.5f, transform.position.y - TileHeightReference * info.HeightMultiplier * 0.5f, TileWidthReference,
				TileHeightReference * info.HeightMultiplier);
		}
	}

	[System.Serializable]
	public struct ReelSymbolInfoVO
	{
		[SerializeField]
		private int heightMultiplier;
		[SerializeField]
		private bool oversized;
		[SerializeField]
		private bool disableWinHighlight;
		[SerializeField]
		private List<string> tumblingLandSoundId;

		public int HeightMultiplier
		{
			get => heightMultiplier;
		}

		public bool Oversized
		{
			get => oversized;
		}

		public bool DisableWinHighlight
		{
			get => disableWinHighlight;
		}

		public List<string> TumblingLandSoundId { get => tumblingLandSoundId; }

		/// <summary>
		/// Defaults apply only through this constructor; a default struct has a height multiplier
		/// of 0 and a null sound list.
		/// </summary>
		public ReelSymbolInfoVO(int heightMultiplier = 1, bool oversized = false, bool disableWinHighlight = false, List<string> tumblingLandSoundId = null)
		{
			this.heightMultiplier = heightMultiplier;
			this.oversized = oversized;
			this.disableWinHighlight = disableWinHighlight;
			this.tumblingLandSoundId = tumblingLandSoundId;
		}
	}
}
