/*
 * Task that destroys every stored sticky wild and empties the model through Clear, then completes
 * in the same call. The next StickAllPresentWildsTask therefore starts from an empty set.
 */
using Raltero.Slots.Sequences;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.StickyWilds
{
    [global::Raltero.Slots.GameStates.SerializableConfig.SPKTask("RemoveStickyWilds")]
    public class RemoveStickyWildsTask : AbstractTask
    {
        private IStickyWildsModel _stickyWildsModel;

        public RemoveStickyWildsTask(IStickyWildsModel stickyWildsModel)
        {
            _stickyWildsModel = stickyWildsModel;
        }

        public override void Execute()
        {
            _stickyWildsModel.Clear();
            Complete();
        }
    }
}
