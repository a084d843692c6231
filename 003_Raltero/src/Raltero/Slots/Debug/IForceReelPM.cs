/*
 * Debug reel forcing: force reels or a local spin, stop forcing, and list debug spin request and
 * local spin objects.
 */
using Raltero.Slots.Services.SpinService.Data;

namespace Raltero.Slots.Debug {
  public interface IForceReelPM {
    void ForceReel(string reelValue, string extraArgs);
    void ForceLocalSpin(string spinData);
    void StopForceReel();
    DebugSpinRequestVO[] GetSpinRequestVOs(); 
    DebugLocalSpinVO[] GetDebugLocalSpinVOs();
  }
}
