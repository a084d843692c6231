/*
 * Plays a win-tier presentation for the envelope payout and finishes only when that presentation
 * calls back. The tier and outro delay come from the task's configured parameters, in the order of
 * their Index values.
 */
using Raltero.Slots.WinTiersSystem;
using Raltero.Slots.Sequences;
using Raltero.Slots.Wof3d.Features.Envelope.Model;
using Raltero.Slots.GameStates.SerializableConfig;

namespace Raltero.Slots.Wof3d.Features.Envelope.Tasks
{
    [SPKTask("Wof3dShowEnvelopeCreditRollup")]
    [SPKParameter("Win tier", typeof(WinTiersSystem.WinTiers), Index = 0)]
    [SPKParameter("Outro time delay", typeof(float), Index = 1)]
    public class ShowEnvelopeCreditRollupTask : AbstractTask
    {
        private WinTiersSystem.WinTiers _tier;
        private float _outroTimeDelay;
        private IEnvelopeModel _envelopeModel;
        private IWinTiersPresentation _winTiersPresentation;

        public ShowEnvelopeCreditRollupTask(WinTiersSystem.WinTiers tier, float outroTimeDelay,
            IWinTiersPresentation winTiersPresentation, IEnvelopeModel envelopeModel)
        {
            _tier = tier;
            _outroTimeDelay = outroTimeDelay;
            _winTiersPresentation = winTiersPresentation;
            _envelopeModel = envelopeModel;
        }

        public override void Execute()
        {
            // Complete is handed over as the callback rather than called here, so the sequence
            // waits for the rollup to end. The literal 0 is passed unchanged as ShowWin's second
            // argument.
            _winTiersPresentation.ShowWin(_tier, 0, _envelopeModel.Payout, _outroTimeDelay, Complete);
        }
    }
}
