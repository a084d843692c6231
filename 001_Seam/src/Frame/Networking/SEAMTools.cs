/*
 * Routes backend call results by HTTP status code to success or failure callbacks and to static
 * connection events, and turns session-token errors into an auto logout. Each public ProcessResult
 * extension wraps its callbacks and hands them to the private status-code switch. The failure path
 * then goes through InvalidateSessionIfNeeded, which either raises AutoLogout or runs the caller's
 * failure path. The overloads differ only in what that failure path does: plain callbacks, or a
 * reconnect dialog, which can be skipped when muted. A status of 0 hands the wrapped failure
 * action to BadNetworkConnection, so its subscribers decide whether and when it runs.
 */
using System;
using System.Net.Sockets;
using Frame.Authentication;
using Frame.Device;
using Frame.ScreenManagement;
using Seam.SDK;
using Seam.SDK.Core;
using Stateless;
using UnityEngine;

namespace Frame.Networking
{
    public static class SEAMTools
    {
        /// <summary>
        /// Each event starts with an empty handler, so invoking it never hits a null delegate even
        /// with no subscribers.
        /// </summary>
        public static event Action AutoLogout = () => { };
        /// <summary>
        /// Subscribers receive the failure continuation; if none invokes it, neither the caller's
        /// failure callback nor any auto logout runs for a status of 0.
        /// </summary>
        public static event Action<Action> BadNetworkConnection = (Action a) => { };
        public static event Action GoodNetworkConnection = () => { };

        #region ErrorCodes

        /// <summary>
        /// SeamError codes meaning the session token is missing or invalid; either one triggers
        /// AutoLogout when allowed.
        /// </summary>
        private const int NoSessionToken = 200009;
        private const int InvalidSessionToken = 200010;

        #endregion

        #region Public API

        public static void ProcessResult(this SeamBaseResult result, Action OnSuccess = null, Action OnFailure = null, bool allowAutoLogout = true)
        {
            ProcessResult(result.ResponseStatusCode, OnSuccess, () =>
            {
                InvalidateSessionIfNeeded(result, OnFailure, allowAutoLogout);
            });
        }
        
        /// <summary>
        /// Passes the result itself to both callbacks so they can read the typed response.
        /// </summary>
        public static void ProcessResult<T>(this T result, Action<T> OnSuccess, Action<T> OnFailure, bool allowAutoLogout = true) where T : SeamBaseResult
        {
            ProcessResult(result.ResponseStatusCode, () =>
            {
                OnSuccess?.Invoke(result);
            }, () =>
            {
                InvalidateSessionIfNeeded(result,()=>OnFailure?.Invoke(result), allowAutoLogout);
            });
        }

        /// <summary>
        /// When muted, a failure shows no reconnect dialog and runs reconnectCallback at once.
        /// </summary>
        public static void ProcessResult(this SeamBaseResult result, IReconnectDialogService reconnectService, Action OnSuccess,
            Action reconnectCallback, Action cancelCallback = null, bool allowAutoLogout = true, bool mute = false)
        {
            ProcessResult(result.ResponseStatusCode, OnSuccess, () =>
            {
                InvalidateSessionIfNeeded(result, () =>
                {
                    if (mute)
                    {
                        reconnectCallback?.Invoke();
                        return;
                    }
                    reconnectService.ShowReconnectDialog(reconnectCallback, cancelCallback);
                }, allowAutoLogout);

            });
        }
        
        /// <summary>
        /// Unlike the untyped overload, this one has no mute option and always shows the reconnect
        /// dialog on failure.
        /// </summary>
        public static void ProcessResult<T>(this T result, IReconnectDialogService reconnectService, Action<T> OnSuccess,
            Action reconnectCallback, Action cancelCallback = null, bool allowAutoLogout = true, Action<int?,string> OnFailure = null) where T : SeamBaseResult
        {
            ProcessResult(result.ResponseStatusCode, () =>
            {
                OnSuccess?.Invoke(result);
            }, () =>
            {
                InvalidateSessionIfNeeded(result,() =>
                {
                    reconnectService.ShowReconnectDialog(reconnectCallback, cancelCallback);
                    // Runs after the dialog is requested; code and message are both null when
                    // SeamError is null, and OnFailure is skipped entirely on auto logout.
                    OnFailure?.Invoke(result.SeamError?.code,result.SeamError?.message);
                }, allowAutoLogout);

            });
        }
        #endregion
        #region private
        
        private static void ProcessResult(long statusCode, Action OnSuccess, Action OnFailure)
        {
            switch (statusCode)
            {
                // A status of 0 is treated as a connection problem, and the failure path is
                // deferred to BadNetworkConnection instead of running here.
                case 0:
                    BadNetworkConnection?.Invoke(OnFailure);
                    break;
                // Only 200, 201 and 204 count as success; e.g. 202 or 404 falls to the default
                // branch and fires no connection event.
                case 200:
                case 201:
                case 204:
                    GoodNetworkConnection?.Invoke();
                    OnSuccess?.Invoke();
                    break;
                default:
                    OnFailure?.Invoke();
                    break;
            }
        }
        #region Auto Logout
        /// <summary>
        /// Inspects a result for scenarios in which the session is
        /// invalidated and performs an auto logout.
        /// </summary>
        private static void InvalidateSessionIfNeeded<T>(T result, Action OnFailure, bool allowAutoLogout) where T : SeamBaseResult
        {
            // With allowAutoLogout false, a session-token error is handled like any other failure.
            if (allowAutoLogout)
            {
                if (result.SeamError?.code == InvalidSessionToken || result.SeamError?.code == NoSessionToken)
                {
                    // Returning here skips OnFailure, so no failure callback or reconnect dialog
                    // follows a logout.
                    AutoLogout?.Invoke();
                    return;
                }
            }
            OnFailure?.Invoke();
        }
        #endregion
        #endregion
    }
}
