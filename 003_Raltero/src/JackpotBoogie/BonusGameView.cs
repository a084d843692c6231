/*
 * Holds the busy flag that bonus game items check before accepting presses.
 */
using Raltero.Slots.Services.SpinService.Data;
using Zenject;
using UnityEngine;

namespace JackpotBoogie
{
	public class BonusGameView : MonoBehaviour
	{
		public bool busy;

		public void Start()
		{
			busy = false;
		}
	}
}
