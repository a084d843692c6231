using System;

namespace Frame.ScreenManagement
{
   /// <summary>
   /// Holds the current loading message and status, and notifies listeners on every change.
   /// </summary>
   public interface IInfoLoadingService
   {
      string Message { get; }

      /// <summary>
      /// Gets the current loading status.
      /// </summary>
      LoadingStatus Status { get; }
      /// <summary>
      /// Passes the new message and the new status together.
      /// </summary>
      event Action<string, LoadingStatus> LoadingStatusChanged;

      /// <summary>
      /// Sets a new loading status.
      /// </summary>
      /// <param name="message">Message to set in the loading screen.</param>
      /// <param name="status">Loading status.</param>
      void SetLoadingStatus(string message, LoadingStatus status = LoadingStatus.IN_PROGRESS);
   }
}
