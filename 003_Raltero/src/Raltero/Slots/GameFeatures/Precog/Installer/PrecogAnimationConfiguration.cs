/*
 * Serializable list of precog names paired with animation values (a parameter number plus
 * skippable and force flags), exposed as a dictionary for lookup by name.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace Raltero.Slots.GameFeatures.Precog.Installer
{
	[System.Serializable]
	public class PrecogAnimationConfiguration 
	{
		/// <summary>
		/// Unity serializes this list but not a dictionary, so the map below is built from it at
		/// runtime.
		/// </summary>
		[SerializeField] public List<PrecogAnimationKeyPair> animationConfigs = new List<PrecogAnimationKeyPair>();

		private Dictionary<string, PrecogAnimationValues> _animationConfigsMap;

		public Dictionary<string, PrecogAnimationValues> Map
		{
			get {
				// Built on first access and then cached, so later edits to animationConfigs are
				// not reflected. A duplicate key makes ToDictionary throw ArgumentException, and a
				// null key throws ArgumentNullException.
				if (_animationConfigsMap == null) {
					_animationConfigsMap = animationConfigs.ToDictionary(keyValue => keyValue.key, keyValue => keyValue.values);
				}

				return _animationConfigsMap;
			}
		}
	}
	
	[System.Serializable]
	public class PrecogAnimationKeyPair
	{
		[SerializeField] public string key;
		[SerializeField] public PrecogAnimationValues values;

		public PrecogAnimationKeyPair(string key, PrecogAnimationValues values)
		{
			this.key = key;
			this.values = values;
		}
	}
	
	[System.Serializable]
	public class PrecogAnimationValues
	{
		[SerializeField] public int parameterValue;
		[SerializeField] public bool skippable;
		[SerializeField] public bool force;

		public PrecogAnimationValues(int parameterValue, bool skippable, bool force)
		{
			this.parameterValue = parameterValue;
			this.skippable = skippable;
			this.force = force;
		}
	}
}
