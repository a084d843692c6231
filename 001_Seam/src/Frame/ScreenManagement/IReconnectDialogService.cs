/*
 * Declares how callers ask for a reconnect prompt, with a retry callback and an optional cancel
 * callback.
 */
using UnityEngine;
using System;

namespace Frame.ScreenManagement
{
   public interface IReconnectDialogService
   {
      void ShowReconnectDialog(Action reconnectCallback, Action cancelCallback = null, string seamResponse = "", string message = "");
   }
}
