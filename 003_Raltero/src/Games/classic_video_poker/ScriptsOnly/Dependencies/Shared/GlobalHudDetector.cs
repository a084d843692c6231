/*
 * Base component that decides once, at startup, whether to run a subclass's Apply step based on
 * the configured casino environment. Start is a coroutine that makes up to three attempts, one per
 * frame, and calls Apply at most once, on the first attempt where ShouldApply is true.
 */
using System.Collections;
using UnityEngine;

namespace Games.classic_video_poker.ScriptsOnly.Dependencies.Shared
{
    public abstract class GlobalHudDetector : MonoBehaviour
    {
        public CasinoEnv activeEnvironment;

        private IEnumerator Start()
        {
            var numAttempts = 3;
            for (var i = 0; i < numAttempts; i++)
            {
                // The argument is true only on the third attempt (i == 2).
                if (ShouldApply(i == numAttempts - 1))
                {
                    Apply();
                    break;
                }
                // Yielding null waits one frame before the next attempt.
                yield return null;
            }
        }

        private bool ShouldApply(bool lastAttempt)
        {
            if (activeEnvironment == CasinoEnv.All)
            {
                return true;
            }

            if (activeEnvironment == CasinoEnv.None)
            {
                return false;
            }

            // Both flags are fixed at false, so the two InGame modes pass on the first attempt and
            // the two GlobalHud modes never pass.
            var casinoHasBalance = false;
            var casinoHasPaytableOrHelp = false;

            switch (activeEnvironment)
            {
                case CasinoEnv.BalanceInGlobalHud:
                    return casinoHasBalance;
                case CasinoEnv.BalanceInGame:
                    return !casinoHasBalance;
                case CasinoEnv.PaytableOrHelpInGlobalHud:
                    return casinoHasPaytableOrHelp;
                case CasinoEnv.PaytableOrHelpInGame:
                    return !casinoHasPaytableOrHelp;
                default:
                    return false;
            }
        }

        protected abstract void Apply();
    }
}
