/*
 * Loading states for IInfoLoadingService: in progress, reconnecting or stopped.
 */
namespace Frame.ScreenManagement
{
   public enum LoadingStatus
   {
      IN_PROGRESS,
      RECONNECTING,
      STOPPED
   }
}
