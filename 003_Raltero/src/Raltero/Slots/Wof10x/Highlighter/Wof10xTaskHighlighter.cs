/*
 * Two sequence tasks that control the Wof10x highlighter through IWof10HighLighterPresenter and
 * complete within Execute. One starts the reel-spin sound. The other stops the highlight or starts
 * the fire and highlight effects, according to three bool parameters from the sequence config.
 */
using System;
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Sequences;
using Raltero.Slots.WinPresentation;
using Raltero.Slots.WinPresentation.System;
using ModestTree;
using Zenject;

namespace Raltero.Slots.Wof10x.Highlighter
{
    [SPKTask("Wof10XPlayReelSpinSoundTask")]
    public class Wof10XPlayReelSpinSoundTask : AbstractTask
    {
        private IWof10HighLighterPresenter _Wof10HighLighterPresenter;

        [Inject]
        public void Init(IWof10HighLighterPresenter Wof10HighLighterPresenter)
        {
            _Wof10HighLighterPresenter = Wof10HighLighterPresenter;
        }

        public override void Execute()
        {
            // Starts the reel-spin trigger and completes at once, without waiting for the
            // animation.
            _Wof10HighLighterPresenter.PlayReelSpinSfx();
            Complete();
        }
    }

    [SPKTask("Wof10XTriggerHighLightForXsymbolTask")]
    [SPKParameter("IsFireEffect", typeof(bool), Index = 0)]
    [SPKParameter("IsHighLightffect", typeof(bool), Index = 1)]
    [SPKParameter("IsStop", typeof(bool), Index = 2)]
    public class Wof10XTriggerHighLightForXsymbol : AbstractTask
    {
        IWof10HighLighterPresenter _Wof10HighLighterPresenter;

        bool _isFireEffect;
        bool _isHighLightffect;
        bool _isStop;

        /// <summary>
        /// The three bools are filled from the SPKParameter entries at indexes 0 to 2, in the order
        /// declared on the class.
        /// </summary>
        [Inject]
        public void Init(bool IsFireEffect, bool IsHighLightffect, bool IsStop, IWof10HighLighterPresenter Wof10HighLighterPresenter)
        {
            _isFireEffect = IsFireEffect;
            _isHighLightffect = IsHighLightffect;
            _isStop = IsStop;
            _Wof10HighLighterPresenter = Wof10HighLighterPresenter;
        }

        public override void Execute()
        {
            // IsStop wins over the other flags: only the frame highlight is stopped, and the
            // effect flags are ignored.
            if (_isStop)
            {
                _Wof10HighLighterPresenter.stopEffect();
                Complete();
                return;
            }

            // The two effect flags are independent, so both effects can start in one run. With
            // neither flag set, the task only completes.
            if (_isFireEffect)
            {
                _Wof10HighLighterPresenter.PlayEffect(EffectID.fireEffect);
            }
            if (_isHighLightffect)
            {
                _Wof10HighLighterPresenter.PlayEffect(EffectID.HighlightEffect);
            }
            Complete();
        }
    }
}
