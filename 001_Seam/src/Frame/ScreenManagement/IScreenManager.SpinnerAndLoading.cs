/*
 * Adds spinner, touch blocking and loading-screen controls to the partial screen manager
 * interface, plus assigning a world camera to a screen object.
 */
using System;
using UnityEngine;

namespace Frame.ScreenManagement
{
   public partial interface IScreenManager
   {
      void ShowSpinner(string text = null, Action callback = null);
      void HideSpinner();

      void BlockTouches();
      void AllowTouches();

      void ShowLoadingScreen(Action completeCallback);
      void ShowLoadingScreen(string id, Action completeCallback);
      void HideLoadingScreen();

      void AssignWorldCamera(GameObject screen, bool force = false);
   }
}
