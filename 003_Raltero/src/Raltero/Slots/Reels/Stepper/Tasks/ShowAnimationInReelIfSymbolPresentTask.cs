/*
 * Builds a bitmask of the reels whose visible stopped tiles include the configured symbol. It
 * writes the mask as a float parameter on the main stepper animator and completes straight away.
 */
using Raltero.Slots.Extensions;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.MainAnimator.Stepper;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Reels.Views;
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.Reels.Stepper.Tasks
{
    [SPKTask("ShowAnimationInReelIfSymbolPresent")]
    [SPKParameter("SymbolID", typeof(string), Index = 0)]
    [SPKParameter("Parameter", typeof(string), Index = 1)]
    public class ShowAnimationInReelIfSymbolPresentTask : AbstractTask
    {
        private readonly string _symbolId;
        private readonly string _parameter;
        private readonly IVisibleStoppedTilesModel _visibleStoppedTilesModel;
        private readonly IMainStepperAnimatorPresenter _mainStepperAnimatorPresenter;
        /// <summary>
        /// Loop bound injected by ID; reels 0 to numberOfReels - 1 are checked.
        /// </summary>
        private readonly int _numberOfReels;

        public ShowAnimationInReelIfSymbolPresentTask(string symbolId,
            string parameter,
            IVisibleStoppedTilesModel visibleStoppedTilesModel,
            IMainStepperAnimatorPresenter mainStepperAnimatorPresenter,
            [Inject(Id = "NumberOfReels")]
            int numberOfReels)
        {
            _symbolId = symbolId;
            _parameter = parameter;
            _visibleStoppedTilesModel = visibleStoppedTilesModel;
            _mainStepperAnimatorPresenter = mainStepperAnimatorPresenter;
            _numberOfReels = numberOfReels;
        }

        public override void Execute()
        {
            // A float holds whole numbers exactly up to 2^24, so masks for up to 24 reels reach
            // the animator unchanged.
            float reelsActivated = (float)GetReelsActivated();
            _mainStepperAnimatorPresenter.Animator.Component.SetFloat(_parameter, reelsActivated);
            Complete();
        }

        /// <summary>
        /// Bit i is set when reel i shows the symbol. Example: the symbol on reels 0 and 2 of five
        /// gives 1 + 4 = 5.
        /// </summary>
        private double GetReelsActivated()
        {
            double binaryReels = 0;
            for (int i = 0; i < _numberOfReels; i++)
            {
                if (_visibleStoppedTilesModel.GetTilesWithSymbolIDOnReel(i, _symbolId).Count > 0)
                {
                    binaryReels += System.Math.Pow(2, i);
                }
            }

            return binaryReels;
        }
    }
}
