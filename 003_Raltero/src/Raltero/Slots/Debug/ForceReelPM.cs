/*
 * Sits between the reel-forcing debug view and the remote config. The three actions forward
 * straight to RemoteConfigVO, and the two getters return the arrays given to the constructor
 * unchanged, so the view builds its buttons from them.
 */
using Raltero.Slots.Services.SpinService;
using Raltero.Slots.Services.SpinService.Data;

namespace Raltero.Slots.Debug {
    public class ForceReelPM : IForceReelPM {
        RemoteConfigVO config;
        public DebugSpinRequestVO[] debugSpins;
        public DebugLocalSpinVO[] debugLocalSpins;

        public ForceReelPM(RemoteConfigVO config, DebugSpinRequestVO[] debugSpins, DebugLocalSpinVO[] debugLocalSpins) {
            this.debugSpins = debugSpins;
            this.config = config;
            this.debugLocalSpins = debugLocalSpins;
        }

        public void ForceReel(string reelValue, string extraArgs) {
            config.ForceReel(reelValue, extraArgs);
        }

        /// <summary>
        /// spinData is a local spin payload, not reel stops, and it goes to a separate config call.
        /// </summary>
        public void ForceLocalSpin(string spinData) {
        	config.ForceLocalSpin(spinData);
        }

        public void StopForceReel() {
            config.StopForceReel();
        }

	    public DebugSpinRequestVO[] GetSpinRequestVOs() {
	    	return debugSpins;
	    }

        public DebugLocalSpinVO[] GetDebugLocalSpinVOs() {
        	return debugLocalSpins;
        }
    }
}
