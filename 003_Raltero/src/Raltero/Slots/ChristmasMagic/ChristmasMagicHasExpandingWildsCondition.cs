/*
 * A sequence condition, registered under a string name through its attribute, that holds when the
 * injected expanding-wilds model reports at least one expanding wild.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences.Conditions;

namespace Raltero.Slots.ChristmasMagic
{
    [SPKCondition("ChristmasMagicHasExpandingWilds")]
    public class ChristmasMagicHasExpandingWildsCondition : ICondition
    {
        #region Private Fields

        private readonly IChristmasMagicExpandingWildsModel _christmasMagicExpandingWildsModel;

        #endregion Private Fields


        #region Public Methods

        public ChristmasMagicHasExpandingWildsCondition(IChristmasMagicExpandingWildsModel christmasMagicExpandingWildsModel)
        {
            _christmasMagicExpandingWildsModel = christmasMagicExpandingWildsModel;
        }

        public bool isMet()
        {
            // The model is read on every check, so the result follows its current count.
            return _christmasMagicExpandingWildsModel.ExpandingWildsCount > 0;
        }

        #endregion Public Methods
    }
}
