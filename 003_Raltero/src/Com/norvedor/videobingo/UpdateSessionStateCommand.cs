/*
 * Requests the initial session state from the network service and stays retained until the
 * callback runs. When a state arrives, the callback sets the token balance, updates first-time
 * status and marks the session as initialised. It then hides the loading screen. Release sits in a
 * finally block, so the command is released even if handling throws.
 */
using System;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    public class UpdateSessionStateCommand : VBCommand
    {
        [Inject]
        public HideLoadingScreenSignal hideLoadingScreen { get; set; }

        [Inject]
        private IVBNetworkService networkService;

        [Inject]
        public PlayerModel playerModel { get; set; }

        [Inject]
        public SetTokenBalanceSignal setTokenBalanceSignal { get; set; }

        public override void Execute()
        {
            base.Execute();
            networkService.GetInitialState<SessionState>(OnCallback);
            Retain();
        }

        private void OnCallback(SessionState result)
        {
            try
            {
                if (result != null)
                {
                    SessionState state = result;
                    setTokenBalanceSignal.Dispatch(state.TokenBalance, false);

                    if (playerModel.IsFirstTimeUser)
                    {
                        // First-time status can only be cleared here, never set. It stays true
                        // only while the server reports zero plays.
                        playerModel.IsFirstTimeUser = (state.GamePlayCounter == 0);
                    }

                    VBLog.LeaveBreadcrumb("IsFirstTimeUser: " + playerModel.IsFirstTimeUser);
                    playerModel.IsSessionInited = true;
                }
                else
                {
                    VBLog.LeaveBreadcrumb("[UpdateSessionStateCommand]: Session update data not received");
                }

                // Runs whether or not a state was received, so the loading screen is hidden on a
                // null result too.
                hideLoadingScreen.Dispatch();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                Release();
            }
        }
    }
}
