using System;

namespace Frame.Utils
{
    /// <summary>
    /// Abstraction for the back button on a UI. Only applies to the Android back button, since on the Unity Editor there isn't any easy way to emulate this.
    /// </summary>
    public interface IBackButtonProxy
    {
      /// <summary>
      /// Fires on every back button press.
      /// </summary>
      event Action BackButtonPressed;

      /// <summary>
      /// Fires only when no popup is open.
      /// </summary>
      event Action BackButtonPressedWithoutOpenedPopups;
   }
}
