using UnityEngine;
using System;

namespace Frame.ScreenManagement
{
   /// <summary>
   /// Read-only screen state, with an event raised when modal state changes.
   /// </summary>
   public interface IScreenModel
   {
      /// <summary>
      /// The bool argument is the new value of ModalState.
      /// </summary>
      event Action<bool> ModalStateChanged;

      /// <summary>
      /// Camera used to overlap GUI elements to the 3D game world.
      /// </summary>
      Camera RenderCamera { get; }

      /// <summary>
      /// Defines if the device is a retina.
      /// </summary>
      bool IsRetina { get; }

      /// <summary>
      /// Defines if the device is a tablet or a phone.
      /// </summary>
      bool IsTablet { get; }

      /// <summary>
      /// Defines if a modal screen is being displayed.
      /// </summary>
      bool ModalState { get; }

      /// <summary>
      /// Defines if the spinner is currently active.
      /// </summary>
      bool SpinnerActive { get; }

      /// <summary>
      /// Defines if there are modal screens waiting to be displayed.
      /// </summary>
      bool AreModalScreensWaiting { get; }

      /// <summary>
      /// Gets the root transform of the current screen.
      /// </summary>
      Transform CurrentScreenTransform { get; }

      /// <summary>
      /// Gets the root transform of the current queued popup in the screen manager.
      /// </summary>
      Transform CurrentQueuedPopupTransform { get; }

      /// <summary>
      /// Gets the root transform of the current modal opened on top of at least another one, if any.
      /// </summary>
      Transform CurrentPopupOnTopTransform { get; }

      /// <summary>
      /// Gets the ID of the current screen.
      /// </summary>
      string CurrentScreenId { get; }

      /// <summary>
      /// Gets the ID of the current popup in the queue to be displayed it, if any.
      /// </summary>
      string CurrentQueuedPopupId { get; }

      /// <summary>
      /// True while the loading screen started by the screen manager is visible.
      /// </summary>
      bool IsShowingLoadingScreen { get; }
   }
}
