/*
 * Static helper that hands a SEAM result, its reconnect dialog service, success handler and
 * reconnect callback to Frame's SEAMTools.ProcessResult with fixed trailing arguments.
 */
using System;
using System.Runtime.CompilerServices;
using Frame.ScreenManagement;
using Seam.SDK.Core;

namespace Raltero.Services.NetworkServices {
    public class SEAMTools {
        public static void ProcessResult<T>(T result, IReconnectDialogService reconnectService, Action<T> OnSuccess, Action reconnectCallback, [CallerMemberName] string caller = "") where T : SeamBaseResult {
            Frame.Networking.SEAMTools.ProcessResult(result, reconnectService, OnSuccess, reconnectCallback, null, true, null);
        }
    }
}
