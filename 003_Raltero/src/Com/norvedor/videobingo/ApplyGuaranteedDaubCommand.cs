/*
 * Replays each ball queued for auto-daub as a called bingo number, then raises one auto-daub
 * signal carrying the injected daub type.
 */
using com.norvedor.framelib;
using Zenject;

namespace com.norvedor.videobingo
{
    public class ApplyGuaranteedDaubCommand : VBCommand
    {
        [Inject] public ENUM_DAUB_TYPE daubType { get; set; }
        [Inject] public CallerModel callerModel { get; set; }
        [Inject] public OnBingoNumberCallSignal onBingoNumberCallSignal { get; set; }
        [Inject] public OnAutoDaub onAutoDaub { get; set; }

        public override void Execute()
        {
            base.Execute();

            foreach (var ball in callerModel.numbersToAutodaub)
            {
                var bingoNumber = Utility.NumberToBingoNumber(ball);
                onBingoNumberCallSignal.Dispatch(bingoNumber);
            }

            // Dispatched once after the loop, so every queued number has already been called when
            // auto-daub handling starts.
            onAutoDaub.Dispatch(daubType);
        }
    }
}
