/*
 * Switches the reels' animation config to the name given as the task's parameter, then completes
 * at once, so a sequence goes on without waiting for any animation.
 */
using Zenject;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Reels.Models;
using Raltero.Slots.Sequences;
using JetBrains.Annotations;

namespace JackpotBoogie
{
    [SPKTask("SetBonusRoundAnticipationSpinConfig")]
    [SPKParameter("Config name", typeof(string))]
    public class SetBonusRoundAnticipationSpinConfigTask : AbstractTask
    {
        private IReelsAnimationChanger _reelsAnimationChanger;

        private string _configName;

        public SetBonusRoundAnticipationSpinConfigTask(string configName)
        {
            _configName = configName;
        }

        /// <summary>
        /// Zenject fills the changer through this method, and Execute calls it, so injection has to
        /// happen before Execute.
        /// </summary>
        [Inject]
        public void Init(IReelsAnimationChanger reelsAnimationChanger)
        {
            _reelsAnimationChanger = reelsAnimationChanger;
        }

        public override void Execute()
        {
            _reelsAnimationChanger.ChangeAnimationConfig(_configName);
            Complete();
        }
    }
}
