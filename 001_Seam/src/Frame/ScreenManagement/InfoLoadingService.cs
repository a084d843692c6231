/*
 * Holds the current loading message and status, and raises LoadingStatusChanged only when either
 * one changes.
 */
using System;

namespace Frame.ScreenManagement
{
    public class InfoLoadingService : IInfoLoadingService
    {
        public LoadingStatus Status { get; private set; }
        public string Message { get; private set; }
        public event Action<string, LoadingStatus> LoadingStatusChanged;
        public void SetLoadingStatus(string message, LoadingStatus status = LoadingStatus.IN_PROGRESS)
        {
            // A repeated call with the same message and status returns early, so listeners are not
            // notified twice.
            if (Message == message && Status == status) return;
            
            Message = message;
            Status = status;
            
            LoadingStatusChanged?.Invoke(message, status);
        }
    }
}
