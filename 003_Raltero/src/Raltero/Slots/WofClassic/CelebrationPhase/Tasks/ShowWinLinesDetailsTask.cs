/*
 * Sequence task that hands the current win lines and its configured display settings to the shared
 * looper. It finishes either when the looper reports completion or when the win sequence is
 * skipped. Whichever of those two paths runs first removes the skip subscription and completes the
 * task, so a later skip no longer reaches it.
 */
using System.Linq;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Sequences;
using Raltero.Slots.Utils;
using Raltero.Slots.WinSequence;
using Raltero.Slots.WinSequence.Skip;


namespace Raltero.Slots.WofClassic.CelebrationPhase.Tasks
{
    [SPKTask("ShowWinLinesDetails")]
    [SPKParameter("Message id", typeof(string), Index = 0)]
    [SPKParameter("Message format", typeof(string), Index = 1)]
    [SPKParameter("Coins format", typeof(CoinFormat), Index = 2)]
    [SPKParameter("Any id", typeof(string), Index = 3)]
    [SPKParameter("Loop", typeof(bool), Index = 4)]
    [SPKParameter("SFX Id", typeof(string), Index = 5)]
    public class ShowWinLinesDetailsTask : AbstractTask
    {
        private readonly string _messageId;
        private readonly string _messageFormat;
        private readonly CoinFormat _coinFormat;
        private readonly string _anyId;
        private readonly bool _loop;
        private readonly string _sfxId;
        private readonly IWinDataProvider _winDataProvider;
        private readonly IWinLineDetailsLooper _winLineDetailsLooper;
        private readonly IWinSequenceModel _winSequenceModel;

        public ShowWinLinesDetailsTask(string messageId, string messageFormat, CoinFormat coinFormat, 
                                        string anyId, bool loop, string sfxId,
                                       IWinDataProvider winDataProvider, IWinLineDetailsLooper winLineDetailsLooper,
                                       IWinSequenceModel winSequenceModel)
        {
            _messageId = messageId;
            _messageFormat = messageFormat;
            _coinFormat = coinFormat;
            _anyId = anyId;
            _loop = loop;
            _sfxId = sfxId;
            _winDataProvider = winDataProvider;
            _winLineDetailsLooper = winLineDetailsLooper;
            _winSequenceModel = winSequenceModel;
        }

        public override void Execute()
        {
            // ToList copies the provider's lines into a new list, so the looper works on a fixed
            // snapshot for this run.
            var winLinesDetailsVo = new WinLinesDetailsVO(_winDataProvider.GetWinLines().ToList(), _messageId, _messageFormat, 
                                                          _coinFormat, _anyId, _loop, _sfxId);
            // Subscribing before starting matters because the looper can call back inside
            // StartLooping: with looping on, or with no lines and looping off. The handler then
            // removes the subscription that was just made.
            _winSequenceModel.SkipEvent += OnSkip;
            _winLineDetailsLooper.StartLooping(winLinesDetailsVo, OnLoopingFinished);
        }

        private void OnLoopingFinished()
        {
            _winSequenceModel.SkipEvent -= OnSkip;
            Complete();
        }

        /// <summary>
        /// A skip stops the looper's highlight cycle and completes the task without waiting for the
        /// current line to finish.
        /// </summary>
        private void OnSkip(SkipWinSequenceBehaviour skipWinSequenceBehaviour)
        {
            _winSequenceModel.SkipEvent -= OnSkip;
            _winLineDetailsLooper.StopLooping();
            Complete();
        }
    }
}
