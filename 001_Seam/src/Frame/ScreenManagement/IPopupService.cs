/*
 * Declares the popup layer of the screen system: preset dialogs with one, two or three buttons,
 * container dialogs that embed a caller-supplied GameObject, an input dialog that returns typed
 * text, named modal screens, and closing all modal screens. Most methods share the same optional
 * switches: a callback once the dialog is shown, enqueue to wait behind other popups, showSpinner
 * and closeOnClick. The two ShowContainerDialog overloads place enqueue before
 * dialogShownCallback, the reverse of the other dialogs, so positional arguments must follow that
 * order there.
 */
using UnityEngine;
using System;

namespace Frame.ScreenManagement
{
   public interface IPopupService
   {
      /// <summary>
      /// Single-button message dialog where buttonText defaults to OK. It takes both onClose and
      /// onClick, and closeOnClick defaults to true. Here enqueue defaults to false, unlike
      /// ShowModalScreen, so the dialog is not queued unless the caller asks.
      /// </summary>
      void ShowMessageDialog(string title, string message, string buttonText = "OK", Action onClose = null,
                                                                                     Action dialogShownCallback = null,
                                                                                     bool hasOwnDarkOverlay = false,
                                                                                     bool enqueue = false,
                                                                                     bool showSpinner = true,
                                                                                     Action onClick = null,
                                                                                     bool closeOnClick = true);

      /// <summary>
      /// Two-button dialog with required yes and no texts and optional callbacks. Unlike
      /// ShowMessageDialog and ShowModalScreen, it has no hasOwnDarkOverlay switch.
      /// </summary>
      void ShowYesNoDialog(string title, string message, string yesButtonText, string noButtonText, Action yesCallback = null,
                                                                                                    Action noCallback = null,
                                                                                                    Action dialogShownCallback = null,
                                                                                                    bool enqueue = false,
                                                                                                    bool showSpinner = true,
                                                                                                    bool closeOnClick = true);

      /// <summary>
      /// Three-button dialog with two small buttons and a green one. Texts and their optional
      /// callbacks follow the same order: small1, green, small2.
      /// </summary>
      void ShowThreeOptionsDialog(string title, string message, string smallButton1Text, string greenButtonText, string smallButton2Text, Action small1Callback = null,
                                                                                                                                                                      Action greenCallback = null,
                                                                                                                                                                      Action small2Callback = null,
                                                                                                                                                                      Action dialogShownCallback = null,
                                                                                                                                                                      bool enqueue = false,
                                                                                                                                                                      bool showSpinner = true,
                                                                                                                                                                      bool closeOnClick = true);

      // Container dialog with green button.
      void ShowContainerDialog(
          string title,
          string message,
          string buttonText,
          GameObject content,
          Action OnClose = null,
          Action OnGreenButtonClicked = null,
          bool enqueue = false,
          Action dialogShownCallback = null,
          bool showSpinner = true,
          bool closeOnClick = true);

      // Container dialog with two buttons.
      void ShowContainerDialog(string title, string message,
                                             string yesButtonText,
                                             string noButtonText,
                                             GameObject content,
                                             Action noCallback = null,
                                             Action yesCallback = null,
                                             bool enqueue = false,
                                             Action dialogShownCallback = null,
                                             bool showSpinner = true,
                                             bool closeOnClick = true);


      /// <summary>
      /// Unlike the dialogs above, enqueue defaults to true here, so modal screens wait behind
      /// other modal screens by default.
      /// shouldThrowException: a screen that fails to load throws when true, else it is logged and skipped.
      /// overrideCurrent: a queued screen goes ahead of the queue and replaces the queued popup now shown.
      /// </summary>
      void ShowModalScreen(string screenName, bool enqueue = true, object paramsObject = null, Action screenShownCallback = null, bool hasOwnDarkOverlay = false, bool showSpinner = true, bool shouldThrowException = true, bool overrideCurrent = false);


      /// <summary>
      /// Input dialog with confirm and cancel buttons, embedded content, an initial text and a
      /// placeholder. Its confirm, cancel and input callbacks have no defaults. inputTextCallback
      /// receives a string, while confirmCallback and cancelCallback take none, so in this method
      /// the typed text reaches the caller only through inputTextCallback.
      /// </summary>
      void ShowInputDialog(
          string title,
          string originalInputText,
          string inputTextPlaceholder,
          string confirmButtonText,
          string cancelButtonText,
          GameObject content,
          Action confirmCallback,
          Action cancelCallback,
          Action<string> inputTextCallback,
          Action dialogShownCallback = null,
          Action OnClose = null,
          bool showSpinner = true,
          bool closeOnClick = true);

      void CloseAllModalScreens();
   }
}
