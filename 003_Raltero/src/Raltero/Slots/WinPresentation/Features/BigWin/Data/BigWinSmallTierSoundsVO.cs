using System;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.BigWin
{
	/// <summary>
	/// The sound played for a win below the big-win tiers, from a win-over-bet threshold in Value.
	/// </summary>
	[Serializable]
	public class BigWinSmallTierSoundsVO
	{
		[SerializeField] private uint value;
		[SerializeField] private AudioClip sound;

		public uint Value
		{
			get
			{
				return value;
			}
		}

		public AudioClip Sound
		{
			get
			{
				return sound;
			}
		}
	}
}
