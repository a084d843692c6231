/*
 * Lets callers trigger a vibration and toggle whether it is enabled.
 */
namespace Frame.VibrationManager
{
   public interface IVibrationManagerService
   {
      bool IsEnabled { get; set; }

      void Vibrate();
   }
}
