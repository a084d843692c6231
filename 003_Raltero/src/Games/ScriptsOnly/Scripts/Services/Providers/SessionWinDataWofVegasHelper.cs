/*
 * Works out how much of the current spin's session win comes from the base game and how much from
 * a bonus feature. It checks the game-specific values for DOUBLE_SPIN, MULTI_POINTER and
 * PRIZE_ENVELOPES in that fixed order, and the first one present and non-empty decides the split.
 * TotalSessionWin is the provider's session total minus that feature's payout, and BonusWin is the
 * payout itself. With no feature present, TotalSessionWin is the plain provider total and BonusWin
 * is 0. Every property reads from the current spin result on each access, so results change as
 * soon as the spin data changes.
 */
using Raltero.Slots.Bets;
using Raltero.Slots.Services.Providers;

namespace Games.ScriptsOnly.Scripts.Services.Providers
{
    public class SessionWinDataWofVegasHelper : ISessionWinDataWofVegasHelper
    {
        private ISpinDataProvider _spinDataProvider;
        private ISessionWinDataProvider _sessionWinDataProvider;
        private IBetModel _betModel;
        private IWofVegasGameSpecificValuesParser _gameSpecificParser;

        public long TotalSessionWin
        {
            get { return GetSessionWin(); }
        }

        public long BonusWin
        {
            get { return GetBonusWin(); }
        }

        /// <summary>
        /// Float division of the feature-adjusted win by the current total bet, e.g. 300 / 100 =
        /// 3.0. A zero total bet yields infinity or NaN rather than throwing.
        /// </summary>
        public float WinAsMultipleOfBet
        { get { return (float)TotalSessionWin / (float)_betModel.CurrentTotalBet; } }
        
        public SessionWinDataWofVegasHelper(ISpinDataProvider spinDataProvider, ISessionWinDataProvider sessionWinProvider, IBetModel betModel, IWofVegasGameSpecificValuesParser wofVegasGameSpecificValuesParser)
        {
            _spinDataProvider = spinDataProvider;
            _sessionWinDataProvider = sessionWinProvider;
            _betModel = betModel;
            _gameSpecificParser = wofVegasGameSpecificValuesParser;
        }


        /// <summary>
        /// If more than one feature value is present, only the first in this order is subtracted.
        /// </summary>
        private long GetSessionWin()
        {
            if (HasGameSpecificValue(WofVegasValues.DOUBLE_SPIN.ToString()))
                return GetSessionWin(WofVegasValues.DOUBLE_SPIN);
            else if (HasGameSpecificValue(WofVegasValues.MULTI_POINTER.ToString()))
                return GetSessionWin(WofVegasValues.MULTI_POINTER);
            else if (HasGameSpecificValue(WofVegasValues.PRIZE_ENVELOPES.ToString()))
                return GetSessionWin(WofVegasValues.PRIZE_ENVELOPES);
            else
                return _sessionWinDataProvider.TotalSessionWin;
        }

        private long GetBonusWin()
        {
            if (HasGameSpecificValue(WofVegasValues.DOUBLE_SPIN.ToString()))
                return GetBonusWin(WofVegasValues.DOUBLE_SPIN);
            else if (HasGameSpecificValue(WofVegasValues.MULTI_POINTER.ToString()))
                return GetBonusWin(WofVegasValues.MULTI_POINTER);
            else if (HasGameSpecificValue(WofVegasValues.PRIZE_ENVELOPES.ToString()))
                return GetBonusWin(WofVegasValues.PRIZE_ENVELOPES);
            else
                return 0;
        }

        /// <summary>
        /// Treats a key as absent when it is missing, null, a boxed int 0, or an empty string. Only
        /// an exact int is tested for zero, so a zero stored as another numeric type, such as long,
        /// counts as present.
        /// </summary>
        private bool HasGameSpecificValue(string paramName)
        {
            if (!_spinDataProvider.HasGameSpecificValue(paramName))
                return false;
            
            object value = _spinDataProvider.CurrentSpinResult.GameSpecificValues[paramName];
            
            if (value == null)
                return false;
            
            if (value.GetType() == typeof(int) && (int)value == 0)   
                return false;
            
            if (value.GetType() == typeof(string) && (string)value == "")
                return false;
                                
            return true;
        }
        
        /// <summary>
        /// Example: a session total of 500 with a double-spin payout of 200 returns 300. The
        /// default branch is not reached from GetSessionWin, which only passes the three named
        /// features.
        /// </summary>
        private long GetSessionWin(WofVegasValues bonusFeature)
        {
            switch (bonusFeature)
            {
                case WofVegasValues.DOUBLE_SPIN:
                    DoubleSpin doubleSpinValues =  _gameSpecificParser.GetDoubleSpin();
                    return _sessionWinDataProvider.TotalSessionWin - doubleSpinValues.payout;
                case WofVegasValues.MULTI_POINTER:
                    MultiPointer multiPointerValues =  _gameSpecificParser.GetMultiPointer();
                    return _sessionWinDataProvider.TotalSessionWin - multiPointerValues.payout;
                case WofVegasValues.PRIZE_ENVELOPES:
                    var prizeEnvelops =  _gameSpecificParser.GetPrizeEnvelopes();
                    // The last entry of the envelope list is taken as the feature's payout.
                    return _sessionWinDataProvider.TotalSessionWin - prizeEnvelops[prizeEnvelops.Count - 1];
                default:
                    return 0;
            }
        }
        
        private  long GetBonusWin(WofVegasValues bonusFeature)
        {
            switch (bonusFeature)
            {
                case WofVegasValues.DOUBLE_SPIN:
                    return _gameSpecificParser.GetDoubleSpin().payout;
                case WofVegasValues.MULTI_POINTER:
                    return _gameSpecificParser.GetMultiPointer().payout;
                case WofVegasValues.PRIZE_ENVELOPES:
                    var prizeEnvelops =  _gameSpecificParser.GetPrizeEnvelopes();
                    // Uses the same last-entry rule as GetSessionWin, so the two results always
                    // add back up to the provider total.
                    return prizeEnvelops[prizeEnvelops.Count - 1];
                default:
                    return 0;
            }
        }

        
    }
}
