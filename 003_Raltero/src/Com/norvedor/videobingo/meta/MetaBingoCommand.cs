/*
 * Commands that drive the meta bingo card through the shared MetaBingoTheme1Model.
 * InitMetaBingoCommand prepares the card's ordered execution and copies max progress and patterns
 * from the engine config into the model. MetaBingoSpinResultCommand stores a spin result and
 * reports progress, and OnUpdateDaubbedDataCommand then plays that result one daub per run.
 * MetaBingoResetCardCommand drops the current daub group. The spin result must be in the model
 * before the daub and reset commands run, because they read and remove its front entries.
 */
using System.Collections.Generic;
using com.norvedor.videobingo.loader;
using Zenject;

namespace com.norvedor.videobingo.meta
{
    public class InitMetaBingoCommand : VBCommand
    {
        [Inject] public MetaBingoTheme1Model metaBingoModel { get; set; }
        [Inject] private IVBNetworkService networkService;
        [Inject] public MetaGameObjectRefs metaGameObjectRefs { get; set; }
        
        public override void Execute()
        {
            base.Execute();

            // Expects the TLC container to have at least one child: GetChild(0) throws when there
            // is none, and a child without the component is caught by the check below.
            var orderedExecution = metaGameObjectRefs.GetTlcContainer().transform.GetChild(0)
                .GetComponent<OrderedExecution>();

            if (orderedExecution == null)
            {
                var message = "[InitMetaBingoCommand] Missing Component in MetaGame - Ordered Execution";
                var ex = new LogException(message);
                VBLog.LogHandledException(ex);
                // The exception is logged and then rethrown, so the rest of initialisation does
                // not run.
                throw ex;
            }

            // Runs before the model is filled from config.
            orderedExecution.Init();

            var vbMetaBingoEngine = networkService.GetVBConfig<VbEngineConfig<VBMetaBingoEngine, VBClientConfig>>()
                .GetMiniGameEngine<VBMetaBingoEngine>();

            // maxProgress becomes the total in progress updates and the divisor in
            // progressPercentage.
            metaBingoModel.maxProgress = vbMetaBingoEngine.maxProgress;

            // UpdatePatterns also transposes each pattern's overlay in place.
            metaBingoModel.UpdatePatterns(vbMetaBingoEngine.patterns);
        }
    }

    public class MetaBingoResetCardCommand : VBCommand
    {
        [Inject] public MetaBingoTheme1Model metaBingoModel { get; set; }
        [Inject] public ProcessMetaSpinResult processMetaSpinResult { get; set; }

        public override void Execute()
        {
            base.Execute();
            
            // Drops the front daub group before processing continues.
            metaBingoModel.RemoveDaubData();
            
            processMetaSpinResult.Dispatch(true);
        }
    }

    public class MetaBingoSpinResultCommand : MetaGameSpinResultCommand
    {
        [Inject] public MetaBingoTheme1Model metaBingoModel { get; set; }
        [Inject] public OnMetaGameProgressUpdate onMetaGameProgressUpdate { get; set; }
        [Inject] public UpdateMetaBingoCount updateMetaBingoCount { get; set; }
        [Inject] public ProcessMetaSpinResult processMetaSpinResult { get; set; }

        public override void Execute()
        {
            base.Execute();

            try
            {
                // The 'as' cast yields null for any other result type; the next property access
                // then throws, and the catch logs it, so no progress signals are dispatched.
                var metaBingoResultVo = resultVO as VBMetaBingoSpinResultVO;
                
                metaBingoModel.resultVo = metaBingoResultVo;
                
            
                // With preProcessBingoCount 3 and maxProgress 10, the breadcrumb reads "3/10" and
                // both signals carry 3.
                var earnedCount = metaBingoResultVo.preProcessBingoCount;

                var totalCount = metaBingoModel.maxProgress;

                VBLog.LeaveBreadcrumb("[MetaBingoSpinResultCommand]: Metagame Progress : " + earnedCount + "/" + totalCount);

                onMetaGameProgressUpdate.Dispatch(earnedCount, totalCount);
                updateMetaBingoCount.Dispatch(earnedCount);
                processMetaSpinResult.Dispatch(false);
                Release();

            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[MetaBingoSpinResultCommand]: DispatchResult: Error: ",
                    e));
            }
        }
    }

    public class OnUpdateDaubbedDataCommand : VBCommand
    {
        /// <summary>
        /// Captured only when one daub remains, before that last daub is consumed, so the
        /// highlights follow the final daub of the group.
        /// </summary>
        private List<VBMetaBingoDaub> _anticipationCells;

        [Inject] public MetaBingoTheme1Model metaBingoModel { get; set; }
        [Inject] public UpdateMetaDaubCount updateMetaDaubCount { get; set; }
        [Inject] public PlayMetaBingoAutoDaub playMetaBingoAutoDaub { get; set; }
        [Inject] public PlayMetaBingoAnimation playMetaBingoAnimation { get; set; }
        [Inject] public ProcessMetaSpinResult processMetaSpinResult { get; set; }
        [Inject] public ShowAnticipationHighlightSignal showAnticipationHighlightSignal { get; set; }

        public override void Execute()
        {
            base.Execute();

            // Trace for a group with daubs [a, b]: the first run plays a; the second run sees
            // count 1, captures the anticipation cells, plays b and then highlights them; the
            // third run sees 0 and takes the else branch.
            if (metaBingoModel.availableDaubCount > 0)
            {
                // GetCollectibleCount decrements the stored count before returning it.
                updateMetaDaubCount.Dispatch(metaBingoModel.GetCollectibleCount());
                
                if (metaBingoModel.availableDaubCount == 1)
                {
                    _anticipationCells = metaBingoModel.GetDaubData().anticipationCells;
                }

                playMetaBingoAutoDaub.Dispatch(metaBingoModel.GetDaub());

                // This count is read after GetDaub has removed a daub, so it reaches 0 on the run
                // that played the last one.
                if (metaBingoModel.availableDaubCount == 0 && _anticipationCells != null)
                {
                    var count = _anticipationCells.Count;
                
                    for (var i = 0; i < count; i++)
                    {
                        showAnticipationHighlightSignal.Dispatch(_anticipationCells[i].GetCellId());
                    }
                }
            }
            else
            {
                // With no daubs left, a matched pattern plays its animation with the matched ids;
                // otherwise the group is removed and processing moves on.
                if (metaBingoModel.isMetaBingo)
                {
                    playMetaBingoAnimation.Dispatch(metaBingoModel.patternId);
                }
                else
                {
                    metaBingoModel.RemoveDaubData();
                
                    processMetaSpinResult.Dispatch(false);
                }
            }
        }
    }
}
