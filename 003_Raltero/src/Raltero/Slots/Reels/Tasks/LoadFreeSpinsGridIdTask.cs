/*
 * Points the reels model at the free spins reel grid by setting its grid ID to the FREESPINS mode
 * name, then completes at once. The model comes through the injected Init method, which has to run
 * before Execute.
 */
using Raltero.Slots.GameStates;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using Zenject;

namespace Raltero.Slots.Reels.Tasks
{
    [SPKTask("LoadFreeSpinsGrid")]
    public class LoadFreeSpinsGridIdTask : AbstractTask
    {
        private IReelsModel reelsModel;

        [Inject]
        public void Init(IReelsModel reelsModel)
        {
            this.reelsModel = reelsModel;
        }

        public override void Execute()
        {
            reelsModel.SetReelGridId(GameModeEnum.FREESPINS.ToString());
            Complete();
        }
    }
}
