/*
 * Snapshots the current win lines into a value object with this task's message, coin format,
 * placeholder icon id, loop flag and sound id, then hands it to the win-line details looper. The
 * task completes by one of two routes: the looper's completion callback, or a skip event from the
 * win sequence model, which also stops the looper. Both routes remove the skip handler. When Loop
 * is set, the looper calls back right after showing the first line, so the task completes at once
 * and the lines keep cycling until something calls StopLooping.
 */
using System.Linq;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using Raltero.Slots.WinSequence;
using Raltero.Slots.Utils;
using Raltero.Slots.WinSequence.Skip;
using Raltero.Slots.Services.Providers;

namespace Raltero.Slots.Wof10x.CelebrationPhase.Tasks
{
    /// <summary>
    /// The SPKParameter indices 0 to 5 match the first six constructor parameters; the provider,
    /// looper and model that follow are not listed as task parameters.
    /// </summary>
    [SPKTask("Wof10xShowWinLinesDetails")]
    [SPKParameter("Message id", typeof(string), Index = 0)]
    [SPKParameter("Message format", typeof(string), Index = 1)]
    [SPKParameter("Coins format", typeof(CoinFormat), Index = 2)]
    [SPKParameter("Any id", typeof(string), Index = 3)]
    [SPKParameter("Loop", typeof(bool), Index = 4)]
    [SPKParameter("SFX Id", typeof(string), Index = 5)]
    public class Wof2x4xShowWinLinesDetailsTask : AbstractTask
    {
        private readonly string _messageId;
        private readonly string _messageFormat;
        private readonly CoinFormat _coinFormat;
        private readonly string _anyId;
        private readonly bool _loop;
        private readonly string _sfxId;
        private readonly IWinDataProvider _winDataProvider;
        private readonly Wof2x4xIWinLineDetailsLooper _winLineDetailsLooper;
        private readonly IWinSequenceModel _winSequenceModel;

        public Wof2x4xShowWinLinesDetailsTask(string messageId,
                                           string messageFormat,
                                           CoinFormat coinFormat,
                                           string anyId,
                                           bool loop,
                                           string sfxId,
                                           IWinDataProvider winDataProvider,
                                           Wof2x4xIWinLineDetailsLooper winLineDetailsLooper,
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
            // ToList copies the win lines into a list because the looper reads them by index and
            // compares the index with Count.
            Wof2x4xWinLinesDetailsVO vo = new Wof2x4xWinLinesDetailsVO(_winDataProvider.GetWinLines().ToList(), _messageId, _messageFormat, _coinFormat, _anyId, _loop, _sfxId);
            
            // The handler must be subscribed before StartLooping. The looper can call
            // OnLoopingComplete synchronously, when Loop is set or the list is empty, and that
            // callback's unsubscribe would otherwise run first and leave the handler attached.
            _winSequenceModel.SkipEvent += OnSkip;
            _winLineDetailsLooper.StartLooping(vo, OnLoopingComplete);
        }

        private void OnLoopingComplete()
        {
            _winSequenceModel.SkipEvent -= OnSkip;
            Complete();
        }
        
        private void OnSkip(SkipWinSequenceBehaviour skipWinSequenceBehaviour)
        {
            // The handler unsubscribes first so a repeated skip event does not stop the looper
            // twice. A run that finishes without a skip removes the handler when looping completes.
            _winSequenceModel.SkipEvent -= OnSkip;
            _winLineDetailsLooper.StopLooping();
            
            Complete();
        }
    }
}
