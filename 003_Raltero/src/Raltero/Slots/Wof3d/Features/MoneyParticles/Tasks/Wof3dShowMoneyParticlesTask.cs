/*
 * Ties money particle effects to the win-line animation loop. As the looper plays each win line,
 * the spawner whose id equals that line's payline id is shown, and it is hidden when that line
 * finishes. Execute only subscribes and then completes at once, so the effects run after the task
 * itself has ended. When the whole loop finishes, every spawner is hidden and the handlers are
 * removed. Dispose also removes them if the loop never finishes.
 */
using Raltero.Slots.Sequences;
using Raltero.Slots.Wof3d.InformationPhase.Looper;
using Raltero.Slots.Wof3d.Features.MoneyWheel.Model;
using System;
using Raltero.Slots.Wof3d.Features.MoneyParticles;
using Raltero.Slots.Services.SpinService.Data;
using Raltero.Slots.GameStates.SerializableConfig;

namespace Raltero.Slots.Wof3d.Features.MoneyParticles.Tasks
{
    [SPKTask("Wof3dShowMoneyParticles")]
    [SPKParameter("Number of coins", typeof(int), Index = 0)]
    [SPKParameter("Audio ID", typeof(string), Index = 1)]
    public class Wof3dShowMoneyParticlesTask : AbstractTask, IDisposable
    {
        private readonly IMoneyParticlesExecutor _moneyParticlesExecutor;
        private readonly IWof3dWinLinesAnimationLooper _winLinesAnimationLooper;
        private readonly int _numberOfCoins;
        private readonly string _audioId;

        public Wof3dShowMoneyParticlesTask(int numberOfCoins, string audioId, IMoneyParticlesExecutor moneyParticlesExecutor,
            IWof3dWinLinesAnimationLooper wof3DWinLinesAnimationLooper)
        {
            _moneyParticlesExecutor = moneyParticlesExecutor;
            _winLinesAnimationLooper = wof3DWinLinesAnimationLooper;
            _numberOfCoins = numberOfCoins;
            _audioId = audioId;
        }

        public override void Execute()
        {
            _winLinesAnimationLooper.OnWinLineCalled += WinLineCalled;
            _winLinesAnimationLooper.OnWinLineCompleted += WinLineCompleted;
            _winLinesAnimationLooper.OnWinLinesCompleted += WinLinesCompleted;

            Complete();
        }

        private void WinLineCalled(WinLineVO winLine)
        {
            // The int coin count is passed on as a float and becomes the value of the spawner's
            // animator parameter.
            _moneyParticlesExecutor.ShowMoneyParticlesSpawner(winLine.PaylineID, _numberOfCoins, _audioId);
        }

        private void WinLineCompleted(WinLineVO winLine)
        {
            _moneyParticlesExecutor.HideMoneyParticlesSpawner(winLine.PaylineID);
        }

        private void WinLinesCompleted()
        {
            _moneyParticlesExecutor.HideAllMoneyParticlesSpawners();

            // Unsubscribing here stops a later loop from firing this task's handlers again.
            _winLinesAnimationLooper.OnWinLineCalled -= WinLineCalled;
            _winLinesAnimationLooper.OnWinLineCompleted -= WinLineCompleted;
            _winLinesAnimationLooper.OnWinLinesCompleted -= WinLinesCompleted;
        }

        public void Dispose()
        {
            _winLinesAnimationLooper.OnWinLineCalled -= WinLineCalled;
            _winLinesAnimationLooper.OnWinLineCompleted -= WinLineCompleted;
            _winLinesAnimationLooper.OnWinLinesCompleted -= WinLinesCompleted;
        }
    }
}
