/*
 * Base for components that adjust HUD visuals per casino environment. Start runs as a coroutine,
 * asks ShouldApply up to three times one frame apart, and calls the subclass Apply at most once,
 * on the first attempt that passes.
 */
using System.Collections;
using UnityEngine;

namespace IxnoLio.GlobalHud
{
	public abstract class GlobalHudDetector : MonoBehaviour
	{
		public CasinoEnv activeEnvironment;

        protected abstract void Apply();

		IEnumerator Start()
		{
			int numAttempts = 3;
			for(int i = 0; i < numAttempts;++i)
			{
				if (ShouldApply(i == (numAttempts - 1)))
				{				   
				    Apply();
				    yield break;
				}
				
				yield return null;
			}

		}
		
		private bool ShouldApply(bool lastAttempt)
		{
			// None applies at once. With both flags below left false, only BalanceInGame and
			// PaytableOrHelpInGame also pass.
			if (activeEnvironment == CasinoEnv.None)
				return true;

			bool balanceInGlobalHud = false;
			bool isHelpInGlobalHud = false;
			
			switch (activeEnvironment)
			{
			case CasinoEnv.BalanceInGlobalHud:
				return balanceInGlobalHud;
			case CasinoEnv.BalanceInGame:
				return !balanceInGlobalHud;
			case CasinoEnv.PaytableOrHelpInGlobalHud:
				return isHelpInGlobalHud;
			case CasinoEnv.PaytableOrHelpInGame:
				return !isHelpInGlobalHud;
			default:
				return false;
			}
		}
	}
}
