/*
 * A sequence task that asks the payline presenter to show every payline, then completes
 * immediately without waiting for any animation.
 */
namespace Diamond
{
    using Raltero.Slots.GameStates.SerializableConfig;
    using Raltero.Slots.Sequences;
    using Raltero.Slots.Services.Providers;

    [SPKTask("Diamond-ShowAllPaylines")]
    public class ShowAllPayLinesTask : AbstractTask
    {
        private readonly IDiamondPaylinesHighlightPresenter _paylinesHighlightPresenter;

        public ShowAllPayLinesTask(IDiamondPaylinesHighlightPresenter paylinesHighlightPresenter)
        {
            this._paylinesHighlightPresenter = paylinesHighlightPresenter;
        }

        public override void Execute()
        {
            // The presenter forwards this call to its view, so the view must already have
            // registered with it.
            _paylinesHighlightPresenter.ShowAllPaylines();
            Complete();
        }
    }
}
