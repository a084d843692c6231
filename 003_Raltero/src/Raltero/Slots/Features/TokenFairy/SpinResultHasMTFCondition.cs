/*
 * Sequence condition, named by its attribute, that is met when the injected token fairy award
 * model reports a token award available, the same check as
 * IsSpinResultTokenFairyAwardTokenCondition.
 */
using Raltero.Slots.Features.TokenFairy.Models;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Zenject;

namespace Raltero.Slots.Features.TokenFairy {
    [SPKCondition("SpinResultHasMTF")]
    public class SpinResultHasMTFCondition : ICondition
    {
        ITokenFairyAwardModel _mtfModel;
       
        [Inject]
        public void Initialize(ITokenFairyAwardModel mtfModel){
            _mtfModel = mtfModel;
        }
        public bool isMet(){
            return _mtfModel.IsMTFTokenAwardAvailable();
        }
    }
}
