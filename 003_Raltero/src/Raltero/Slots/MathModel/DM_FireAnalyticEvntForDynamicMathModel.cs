/*
 * A sequence task that, on its first execution only, publishes the remote config's segment and leg
 * names through the injected signal and then completes. Every later execution just completes. The
 * flag belongs to the task instance, so the once-only rule holds per instance.
 */
using Raltero.Slots.Services.SpinService;
using Raltero.Slots.Sequences;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Modules.Games;

namespace Raltero.Slots.MathModel
{
    [SPKTask("FireAnalyticEvntForDynamicMathModel")]
    public class DM_FireAnalyticEvntForDynamicMathModel : AbstractTask
    {
        private RemoteConfigVO _remoteConfigVO;
        private PublishDynamicMathModelSignal _dynamicMathModelSignal;
        private bool isFirstSpin = true;

        public DM_FireAnalyticEvntForDynamicMathModel(RemoteConfigVO remoteConfigVO, PublishDynamicMathModelSignal dynamicMathModelSignal)
        {
            _remoteConfigVO = remoteConfigVO;
            _dynamicMathModelSignal = dynamicMathModelSignal;
        }

        public override void Execute()
        {
            if(isFirstSpin)
            {
                isFirstSpin = false;
                // Both names must be non-null to be sent. Otherwise two empty strings are
                // published, so the signal still fires once. The ?. skips the call when no signal
                // was injected.
                if(_remoteConfigVO.SegmentName != null && _remoteConfigVO.LegName != null)
                    _dynamicMathModelSignal?.Invoke(_remoteConfigVO.SegmentName, _remoteConfigVO.LegName);
                else
                    _dynamicMathModelSignal?.Invoke(string.Empty, string.Empty);
            }
            Complete();
        }

    }
}
