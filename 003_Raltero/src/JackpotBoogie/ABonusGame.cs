/*
 * Unity component base for bonus games, each played as a coroutine.
 */
using System.Collections;
using Raltero.Slots.Services.SpinService.Data;
using UnityEngine;

namespace JackpotBoogie
{
	public abstract class ABonusGame : MonoBehaviour, IBonusGame
	{
		public abstract IEnumerator Play(BonusGameArgs args);
	}
}
