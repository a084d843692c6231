/*
 * Declares screen-level UI calls: a one-button message dialog with "OK" as the default label, and
 * a yes/no dialog with a callback per button. Each dialog has an optional shown callback. There
 * are also a spinner with optional text and a call to hide the loading screen.
 */
using System;
using Frame.InteractiveDialog;
using Raltero.Services.Logger;
using UnityEngine;
using Zenject;
using zenjectdemo.Scripts.Presentation.Model;

namespace Raltero.Services.ScreenManagerService {
  public interface IScreenManager {
    void ShowMessageDialog(string title, string message, string buttonText = "OK", Action OnClose = null, Action dialogShownCallback = null);

    void ShowYesNoDialog(string title, string message, string yesButtonText, string noButtonText, Action yesCallback = null,
                         Action noCallback = null, Action dialogShownCallback = null);

    void ShowSpinner(string text = "");
    void HideSpinner();
    void HideLoadingScreen();
  }
}
