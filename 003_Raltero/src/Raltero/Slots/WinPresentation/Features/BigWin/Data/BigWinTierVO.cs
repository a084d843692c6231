/*
 * Serializable, read-only description of one big-win tier: a name, an unsigned threshold value, a
 * music loop and an array of timing values. These are set in the inspector or through the full
 * constructor.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.WinPresentation.Features.BigWin.Data
{
	[Serializable]
	public class BigWinTierVO
	{
		[SerializeField] private string name;
		[SerializeField] private uint value;
		[SerializeField] private AudioClip musicLoop;
		[SerializeField] private float[] bigWinTierSetTime;

		public string Name
		{
			get
			{
				return name;
			}
		}

		public uint Value
		{
			get
			{
				return value;
			}
		}

		public AudioClip MusicLoop
		{
			get
			{
				return musicLoop;
			}
		}

		public float[] BigWinTierSetTime
		{
			get
			{
				return bigWinTierSetTime;
			}
		}

		/// <summary>
		/// Leaves every field at its default until the serializer or the caller fills it.
		/// </summary>
		public BigWinTierVO()
		{
			
		}

		/// <summary>
		/// Stores the array reference as given, with no copy.
		/// </summary>
		public BigWinTierVO(string name, uint value, AudioClip musicLoop, float[] bigWinTierSetTime)
		{
			this.name = name;
			this.value = value;
			this.musicLoop = musicLoop;
			this.bigWinTierSetTime = bigWinTierSetTime;
		}
	}
}
