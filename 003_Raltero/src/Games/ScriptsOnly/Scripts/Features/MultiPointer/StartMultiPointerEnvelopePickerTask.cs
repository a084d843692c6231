/*
 * Starts the multi-pointer bonus from parsed spin data. It first sums the wheel values under the
 * pointers and sends that sum, the multiplier and the payout to the bonus outro popup. Then it
 * subscribes Complete to the executor and starts the picker with a wheel index shifted back by
 * half the pointer count. The task stays open until the picker reports completion.
 */
using System;
using System.Linq;
using Games.ScriptsOnly.Scripts.Features.BonusOutroPopup;
using Games.ScriptsOnly.Scripts.Services.Providers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Sequences;

namespace Games.ScriptsOnly.Scripts.Features.MultiPointer
{
    [SPKTask("StartMultiPointerEnvelopePicker")]
    public class StartMultiPointerEnvelopePickerTask : AbstractTask
    {
        private IMultiPointerExecutor _multiPointerExecutor;
        private ISpinDataProvider _spinDataProvider;
        private IBonusOutroPopupExecutor _bonusOutroPopupExecutor;
        private MultiPointerConfigVO _multiPointerConfigVo;
        private IWofVegasGameSpecificValuesParser _wofVegasGameSpecificValuesParser;

        public StartMultiPointerEnvelopePickerTask(IMultiPointerExecutor multiPointerExecutor,
            IWofVegasGameSpecificValuesParser wofVegasGameSpecificValuesParser,
            IBonusOutroPopupExecutor bonusOutroPopupExecutor,
            MultiPointerConfigVO multiPointerConfigVo)
        {
            _multiPointerExecutor = multiPointerExecutor;
            _wofVegasGameSpecificValuesParser = wofVegasGameSpecificValuesParser;
            _bonusOutroPopupExecutor = bonusOutroPopupExecutor;
            _multiPointerConfigVo = multiPointerConfigVo;
        }

        public override void Execute()
        {
            var multiPointer = _wofVegasGameSpecificValuesParser.GetMultiPointer();
            SetMultiPointerValuesOnOutro(multiPointer);
            // Subscribed before Start because MultiPointerPresenter copies the handlers into its
            // view at Start.
            _multiPointerExecutor.OnPickerComplete += Complete;
            // Centers the wheel on the pointer span: index 1 with 3 pointers gives 1 - 1 = 0.
            var index = WrapIndex(multiPointer.index - multiPointer.count / 2);
            _multiPointerExecutor.Start(multiPointer.count, index, multiPointer.payout,
                _multiPointerConfigVo.wheelValues.Count);
        }

        private void SetMultiPointerValuesOnOutro(Scripts.MultiPointer multiPointerValues)
        {
            long earned = 0;
            // Sums count segments going backwards from index, wrapping: 10 values, index 1 and
            // count 3 read segments 1, 0 and 9.
            for (int i = 0; i < multiPointerValues.count; i++)
            {
                var current = multiPointerValues.index - i;
                earned += _multiPointerConfigVo.wheelValues[WrapIndex(current)];
            }

            _bonusOutroPopupExecutor.SetMultiPointerValues(earned, multiPointerValues.payout / earned,
                multiPointerValues.payout);
        }

        private int WrapIndex(int index)
        {
            // C# % keeps the dividend's sign, so -1 % 10 is -1, lifted to 9; an empty list throws
            // DivideByZeroException.
            var result = index % _multiPointerConfigVo.wheelValues.Count;
            if (result < 0)
            {
                result += _multiPointerConfigVo.wheelValues.Count;
            }

            return result;
        }
    }
}
