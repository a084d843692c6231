/*
 * Sets up the double-wheel bonus from parsed spin data. It builds the landing request for the
 * view, reports the prize, multiplier and total win to the bonus outro popup, and starts the view
 * before completing immediately. The wheel rotation itself is left to DoubleWheelRotateWheelsTask,
 * which reads the request stored here.
 */
using System.Collections.Generic;
using System.Linq;
using Games.ScriptsOnly.Scripts.Features.BonusOutroPopup;
using Games.ScriptsOnly.Scripts.Services.Providers;
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;

namespace Games.ScriptsOnly.Scripts.Features.DoubleWheel
{
    [SPKTask("StartDoubleWheel")]
    public class StartDoubleWheelTask : AbstractTask
    {
        private IDoubleWheelExecutor _doubleWheelExecutor;
        private DoubleWheelConfigVO _doubleWheelConfigVo;
        private IBetModel _betModel;
        private IBonusOutroPopupExecutor _bonusOutroPopupExecutor;
        private IWofVegasGameSpecificValuesParser _gameSpecificValuesParser;

        public StartDoubleWheelTask(IDoubleWheelExecutor doubleWheelExecutor,
            IWofVegasGameSpecificValuesParser gameSpecificValuesParser,
            DoubleWheelConfigVO doubleWheelConfigVo,
            IBetModel betModel,
            IBonusOutroPopupExecutor bonusOutroPopupExecutor)
        {
            _doubleWheelExecutor = doubleWheelExecutor;
            _doubleWheelConfigVo = doubleWheelConfigVo;
            _betModel = betModel;
            _bonusOutroPopupExecutor = bonusOutroPopupExecutor;
            _gameSpecificValuesParser = gameSpecificValuesParser;
        }

        public override void Execute()
        {
            Scripts.DoubleSpin doubleSpinValues = _gameSpecificValuesParser.GetDoubleSpin();
            List<long> wheelValues = CalculateWheelValues();
            // The prize index pairs with the WOF wheel count and the multiplier index with the
            // multiplier wheel count; the scaled WOF values go in as the request's
            // MultiplierWheelValues.
            var doubleWheelRequest = new DoubleWheelRequestVO(doubleSpinValues.prizeIndex,
                _doubleWheelConfigVo.wofWheelValues.Count, doubleSpinValues.multiplierIndex,
                _doubleWheelConfigVo.multiplierWheelValues.Count, wheelValues);
            var wofWheelValue = doubleSpinValues.prizeValue;
            var totalWin = doubleSpinValues.payout;
            // The multiplier is derived from payout and prize, e.g. payout 500 over prize 100
            // gives 5.
            var multiWheelValue = totalWin / wofWheelValue;
            _bonusOutroPopupExecutor.SetDoubleSpinValues(wofWheelValue, multiWheelValue, totalWin);
            _doubleWheelExecutor.Start(doubleWheelRequest);
            Complete();
        }

        private List<long> CalculateWheelValues()
        {
            // Each configured value is scaled by the current total bet over 40, multiplying first:
            // value 10 with bet 200 gives 2000 / 40 = 50.
            return _doubleWheelConfigVo.wofWheelValues.Select(x => x * _betModel.CurrentTotalBet / 40L).ToList();
        }
    }
}
