/*
 * Flies coin tokens from the keypad's win box to the balance box. The task completes when the
 * tokens arrive or when the balance roll-up is skipped, whichever comes first. If the keypad or
 * its win-box element can't be found, the task completes straight away.
 */
using System.Collections.Generic;
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameFeatures.FlyingToken.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Keypad;
using Raltero.Slots.Sequences;
using UnityEngine;

namespace Raltero.Slots.GameFeatures.Dond.Tasks
{
	[SPKTask("DONDSpawnTokensWinboxToBalance")]
	[SPKParameter("Duration", typeof(float), Index = 1)]
	[SPKParameter("Number Of Coins", typeof(int), Index = 2)]
	public class DONDSpawnTokensWinboxToBalanceTask : AbstractTask
	{
		/// <summary>
		/// True only between starting the flight and the first completion signal; SafeComplete
		/// checks it so the task completes at most once.
		/// </summary>
		private bool _running;
		private readonly float _duration;
		private readonly uint _numCoins;
		private readonly DONDSkipBalanceRollUp _balanceRollUp;
		private readonly FlyingTokenController _flyingTokenController;

		public DONDSpawnTokensWinboxToBalanceTask(float duration, int numCoins, DONDSkipBalanceRollUp balanceRollUp, FlyingTokenController controller)
		{
			_duration = duration;
			_numCoins = (uint)numCoins;
			_balanceRollUp = balanceRollUp;
			_flyingTokenController = controller;
		}

		public override void Execute()
		{
			var keypad = Object.FindObjectOfType<GlobalKeypadView>();
			if (keypad)
			{
				var winBoxElement = keypad.GetElement(KeypadElementID.WIN_BOX);
				if (winBoxElement)
				{
					_running = true;
					// Subscribed before the tokens are spawned so that a skip during the flight is
					// caught; SafeComplete unsubscribes it again.
					_balanceRollUp.OnSkip += SafeComplete;
					_flyingTokenController.SpawnTokensFrom(new List<Vector2> { winBoxElement.transform.position }, _duration, _numCoins, FlyingTokenController.Destination.BalanceBox, SafeComplete);
					return;
				}
			}

			_running = false;
			Complete();
		}

		private void SafeComplete()
		{
			if (!_running)
			{
				return;
			}
			_running = false;
			_balanceRollUp.OnSkip -= SafeComplete;
			Complete();
		}
	}
}
