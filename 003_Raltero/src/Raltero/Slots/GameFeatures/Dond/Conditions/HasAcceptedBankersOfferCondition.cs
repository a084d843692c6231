/*
 * Two sequence conditions read the same banker's-offer flag from the shared mini-game controller.
 * One reports the flag and the other reports its negation, so a sequence can branch on either
 * outcome, each under its own name string in the attribute.
 */
using Raltero.Slots.GameFeatures.Dond.Controllers;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.GameFeatures.Dond.Conditions
{
    [SPKCondition("HasAcceptedBankersOffer", false)]
    public class HasAcceptedBankersOfferCondition : ICondition
    {
        private readonly DondMiniGameController _dondMiniGameController;
        public HasAcceptedBankersOfferCondition(DondMiniGameController dondMiniGameController)
        {
            _dondMiniGameController = dondMiniGameController;
        }
        
        public bool isMet()
        {
            // True once a final phase is stored. Deal stores it and NoDeal clears it.
            // InitFinalResult also stores the current phase when none is set, so after the final
            // result this reads true even if the player never dealt.
            return _dondMiniGameController.HasAcceptedBankersOffer();
        }
    }
    
    [SPKCondition("HasNotAcceptedBankersOffer", false)]
    public class HasNotAcceptedBankersOfferCondition : ICondition
    {
        private readonly DondMiniGameController _dondMiniGameController;
        public HasNotAcceptedBankersOfferCondition(DondMiniGameController dondMiniGameController)
        {
            _dondMiniGameController = dondMiniGameController;
        }

        public bool isMet()
        {
            // Exact negation of the flag above, so the two conditions are never both met at the
            // same time.
            return !_dondMiniGameController.HasAcceptedBankersOffer();
        }
    }
}
