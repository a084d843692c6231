/*
 * Sequence condition that is met when the injected token fairy award model reports a token award
 * available; Init receives the model by injection before isMet is evaluated.
 */
using Raltero.Slots.Features.TokenFairy.Models;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Zenject;

namespace Raltero.Slots.Features.TokenFairy {
    [SPKCondition("IsSpinResultTokenFairyAwardTokenCondition")]
    public class IsSpinResultTokenFairyAwardTokenCondition : ICondition
    {
        ITokenFairyAwardModel _mtfModel;
        
        [Inject]
        public void Init(ITokenFairyAwardModel mtfModel){
            _mtfModel = mtfModel;
        }
        
        public bool isMet()
        {
            return _mtfModel.IsMTFTokenAwardAvailable();
        }
    }
}
