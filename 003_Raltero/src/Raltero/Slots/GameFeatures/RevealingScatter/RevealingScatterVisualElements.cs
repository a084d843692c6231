/*
 * Gives access to the award label objects. Children of the multiplier and spins containers are
 * found by name, so an award of 3 maps to a child named Bonus_3, and BonusX is cached in Awake.
 */
using UnityEngine;

namespace Raltero.Slots.GameFeatures.RevealingScatter
{
	public class RevealingScatterVisualElements : MonoBehaviour
	{
		public GameObject BonusMultiplierLabel;
		public GameObject BonusSpinsLabel;

		[SerializeField] private GameObject LabelMultiplier;		
		[SerializeField] private GameObject LabelSpins;

		public GameObject BonusX {get; private set;}
		
		public GameObject GetBonusMultiplierFor(int awardAmount)
		{
			// If no child has that name, Find returns null and reading gameObject throws.
			return LabelMultiplier.transform.Find("Bonus_" + awardAmount).gameObject;
		}

		public GameObject GetBonusSpinFor(int awardAmount)
		{
			return LabelSpins.transform.Find("Bonus_" + awardAmount).gameObject;
		}
		
		private void Awake()
		{
			BonusX = LabelMultiplier.transform.Find("Bonus_X").gameObject;
		}
	}
}
