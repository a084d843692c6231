/*
 * Maps the screen's width divided by height to the nearest ratio in a fixed table. The result is
 * cached on first read and recomputed only when DetectAspectRatio is called again.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Raltero.Modules.Utility
{
	public static class DeviceAspectRatio
	{
		private static AspectRatio _currentAspectRatio = AspectRatio.None;
		private static readonly Dictionary<AspectRatio, float> AspectRatios = new Dictionary<AspectRatio, float>
		{
			{ AspectRatio.Ratio4X3, 1.333f },
			{ AspectRatio.Ratio3X2, 1.5f },
			{ AspectRatio.Ratio16X10, 1.6f },
			{ AspectRatio.Ratio16X9, 1.777f },
			{ AspectRatio.Ratio18X9, 2f },
			{ AspectRatio.Ratio21X9, 2.333f }
		};

		public static AspectRatio CurrentAspectRatio
		{
			get
			{
				if (_currentAspectRatio == AspectRatio.None)
				{
					DetectAspectRatio();
				}
				return _currentAspectRatio;
			}
		}

		public static void DetectAspectRatio()
		{
			float currentAspectRatio = (float)Screen.width / Screen.height;
			// Kept when no entry beats float.MaxValue, e.g. height 0 gives an infinite ratio,
			// every difference is infinite, and 16:9 is returned.
			AspectRatio closestAspectRatio = AspectRatio.Ratio16X9;
			float diff = float.MaxValue;

			foreach (KeyValuePair<AspectRatio, float> aspectRatio in AspectRatios)
			{
				float currentDiff = Mathf.Abs(aspectRatio.Value - currentAspectRatio);
				// Strict < keeps the first entry seen on ties. Example: 2400x1080 gives 2.222,
				// 0.111 from 21:9 and 0.222 from 18:9, so 21:9 is chosen.
				if (currentDiff < diff)
				{
					closestAspectRatio = aspectRatio.Key;
					diff = currentDiff;
				}
			}

			_currentAspectRatio = closestAspectRatio;
		}
	}
}
