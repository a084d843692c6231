/*
 * Serializable big-win settings: the ordered list of tiers, a flag for starting from the
 * accumulated win during free spins, and a public tier index that defaults to 2.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.BigWin.Data
{
	[Serializable]
	public class BigWinVO
	{
		[SerializeField] private bool startFromAcummulatedWinInFreespins = false;
		[SerializeField] private List<BigWinTierVO> bigWinTiers;

		public List<BigWinTierVO> BigWinTiers
		{
			get
			{
				return bigWinTiers;
			}
		}
		
		public bool StartFromAcummulatedWinInFreespins
		{
			get
			{
				return startFromAcummulatedWinInFreespins;
			}
		}

		[SerializeField] public int BigWinTierIndex = 2;
	}
}
