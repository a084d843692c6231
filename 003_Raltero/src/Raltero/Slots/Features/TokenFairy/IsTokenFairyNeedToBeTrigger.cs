/*
 * Sequence condition, registered under the name in its attribute, that is met only when the
 * injected token fairy config model reports the feature enabled.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;
using Raltero.Slots.Features.TokenFairy.Models;
using Zenject;

namespace Raltero.Slots.Features.TokenFairy{
    [SPKCondition("IsTokenFairyNeedToBeTrigger")]
    public class IsTokenFairyNeedToBeTrigger : ICondition{
        ITokenFairyConfigModel mtfConfigModel;

        [Inject]
        public void Init (ITokenFairyConfigModel mtfConfigModel){
            this.mtfConfigModel = mtfConfigModel;
        }

        public bool isMet(){
            return mtfConfigModel.IsTokenFairyEnabled();
        }
    }
}
