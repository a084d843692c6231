/*
 * Reads the "mtf" entry of the current spin result's game-specific values and reports whether it
 * holds a token award or a multiplier award. The two availability checks also cache the award data
 * they find: the token list and the multiplier. TokenAwardList and MultiplierValue return those
 * cached values, so the getters reflect only the most recent successful check. Zenject supplies
 * the spin data provider and config model through Init, and Dispose drops both.
 */
using Raltero.Common.Logger;
using Raltero.Slots.Services.Providers;
using System;
using System.Collections.Generic;
using Raltero.Slots.Services.SpinService.Parsers;
using Zenject;

namespace Raltero.Slots.Features.TokenFairy.Models
{
    public class TokenFairyAwardModel : ITokenFairyAwardModel, IDisposable
    {
        private ISpinDataProvider _spinDataProvider;
        private long[] _tokenAwards;
        private ITokenFairyConfigModel _configModel;
        /// <summary>
        /// Starts at 1 and keeps the last parsed multiplier; it is not reset when a later spin has
        /// no multiplier award.
        /// </summary>
        int _multiplierValue = 1;

        [Inject]
        void Init(ISpinDataProvider spinDataProvider, ITokenFairyConfigModel tokenFairyConfigModel)
        {
            _spinDataProvider = spinDataProvider;
            _configModel = tokenFairyConfigModel;
        }

        /// <summary>
        /// Disposes the token fairy award model.
        /// </summary>
        public void Dispose()
        {
            _spinDataProvider = null;
            _configModel = null;
        }

        /// <summary>
        /// True only when the current spin result has an "mtf" entry that is a
        /// Dictionary&lt;string, object&gt;. It does not look at the award type or at whether the
        /// feature is enabled.
        /// </summary>
        public bool HasMTFinSpinResult()
        {
            if (_spinDataProvider == null ||
            _spinDataProvider.CurrentSpinResult == null)
            {
                return false;
            }
            var isMTFAwardAvailable = _spinDataProvider.CurrentSpinResult.GameSpecificValues.ContainsKey("mtf");
            if (!isMTFAwardAvailable)
            {
                return false;
            }
            var mtfInResult = _spinDataProvider.CurrentSpinResult.GameSpecificValues["mtf"] as Dictionary<string, object>;

            if (mtfInResult == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks MTF token award is available in spin result. 
        /// Checks award type, award value and returns. 
        /// </summary>
        /// <returns>
        /// Returns true if MTF token award, false otherwise. 
        /// </returns>
        public bool IsMTFTokenAwardAvailable()
        {
            // Every check below returns false early; the feature flag comes first, so a disabled
            // feature never reads spin data.
            if (!_configModel.IsTokenFairyEnabled())
            {
                return false;
            }

            if (_spinDataProvider == null ||
            _spinDataProvider.CurrentSpinResult == null)
            {
                return false;
            }

            if (_spinDataProvider.HasGameSpecificValue("mtf"))
            {
                //mtf token value
                var mtfToken = _spinDataProvider.CurrentSpinResult.GameSpecificValues["mtf"] as Dictionary<string, object>;
                if (mtfToken != null)
                {
                    var mtfType = Raltero.Slots.Services.SpinService.Parsers.ParserTypes.Basic<string>(mtfToken, "award");
                    if (mtfType == "TOKEN")
                    {
                        List<long> paramValue = Raltero.Slots.Services.SpinService.Parsers.ParserTypes.List<long>(mtfToken, "token");
                        // Overwritten only on a TOKEN award, so a spin without one leaves the
                        // previous list in place for TokenAwardList.
                        _tokenAwards = paramValue.ToArray();
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Check to see if MTF Multiplier award is available in the spin result,checks the type of award and returns. 
        /// </summary>
        /// <returns>
        /// Returns true if the type of award is multiplier, else returns false
        /// </returns>
        public bool IsMTFMultiplierAwardAvailable()
        {
            if (!_configModel.IsTokenFairyEnabled())
            {
                return false;
            }

            if (_spinDataProvider == null ||
            _spinDataProvider.CurrentSpinResult == null)
            {
                return false;
            }

            bool isMultiplierAwardAvailable = false;

            if (_spinDataProvider.HasGameSpecificValue("mtf"))
            {
                var mtfToken = _spinDataProvider.CurrentSpinResult.GameSpecificValues["mtf"] as Dictionary<string, object>;
                if (mtfToken != null)
                {
                    // Compares the raw "award" value's ToString, so an "mtf" dictionary here needs
                    // an "award" key, and a MULTIPLIER award also needs a "multiplier" key.
                    if (mtfToken["award"].ToString() == "MULTIPLIER")
                    {
                        // A value of "3" stores 3. If the text does not parse as an int, TryParse
                        // writes 0 into _multiplierValue and the method still returns true.
                        Int32.TryParse(mtfToken["multiplier"].ToString(), out _multiplierValue);
                        isMultiplierAwardAvailable = true;
                    }
                }
            }

            return isMultiplierAwardAvailable;
        }

        public int MultiplierValue()
        {
            return _multiplierValue;
        }

        /// <summary>
        /// Null until IsMTFTokenAwardAvailable has found a token award.
        /// </summary>
        public long[] TokenAwardList()
        {
            return _tokenAwards;
        }
    }
}
