using Zenject;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// Reports a progressive jackpot win (amount and tier text, as claimed) to the container.
    /// </summary>
    public class JackpotWonCommand : VBCommand
    {
        [Inject]
        public long coinsGained { get; set; }

        [Inject]
        public string tier { get; set; }

        [Inject]
        private IContainerManager containerManager;

        public override void Execute()
        {
            base.Execute();
            VBLog.LeaveBreadcrumb($"[JackpotWonCommand]: {coinsGained} tier = {tier}");
            containerManager.SendJackpotEvent(coinsGained, tier);
        }
    }
}
