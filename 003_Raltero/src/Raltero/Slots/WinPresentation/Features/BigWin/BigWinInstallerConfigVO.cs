/*
 * Exposes the serialized big-win settings as IBigWinConfigModel. The sound list and restart flag
 * come from its own fields, and the tier data is forwarded from the nested BigWinVO.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.WinPresentation.Features.BigWin.Data;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.BigWin
{
	/// <summary>
	/// Serializable big-win settings handed to BigWinNormalInstaller, which binds them as the
	/// big-win config model.
	/// </summary>
	[Serializable]
	public class BigWinInstallerConfigVO : IBigWinConfigModel
	{
		[SerializeField] private BigWinVO bigWin;
		[SerializeField] private List<BigWinSmallTierSoundsVO> smallerTierSounds = new List<BigWinSmallTierSoundsVO>();
		[SerializeField] private bool shouldNotRestartOnTier;

		public List<BigWinSmallTierSoundsVO> SmallerTierSounds => smallerTierSounds;

		/// <summary>
		/// The tiers, the free-spins flag and the tier index are read through bigWin on every
		/// access and are never copied into this object.
		/// </summary>
		public List<BigWinTierVO> BigWinTiers => bigWin.BigWinTiers;

		public bool ShouldNotRestartOnTier => shouldNotRestartOnTier;

		public bool StartFromAccumulatedWinInFreespins => bigWin.StartFromAcummulatedWinInFreespins;

		public int BigWinTierIndex => bigWin.BigWinTierIndex;
	}
}
