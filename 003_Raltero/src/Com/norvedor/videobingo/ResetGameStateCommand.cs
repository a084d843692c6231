/*
 * Returns the game to a clean state between rounds: views are reset first, then the game, cards,
 * caller, collections, bingo results and boosts models, in that order. Any exception is logged as
 * handled, and the command is released in every case.
 */
using System;
using Zenject;

namespace com.norvedor.videobingo
{
    public class ResetGameStateCommand : VBCommand
    {
        [Inject]
        public CardsModel cardsModel { get; set; }

        [Inject]
        public CallerModel callerModel { get; set; }

        [Inject]
        public GameModel gameModel { get; set; }

        [Inject]
        public BingoResultsModel bingoResultsModel { get; set; }

        [Inject]
        public CollectionsModel collectionsModel { get; set; }

        [Inject]
        public ConfigModel configModel { get; set; }

        [Inject]
        public BoostsModel boostsModel { get; set; }
        
        [Inject]
        public ResetViewSignal ResetViewSignal { get; set; }

        [Inject]
        public ResetViewPositionSignal ResetViewPositionSignal { get; set; }
        
        public override void Execute()
        {
            base.Execute();
            // If one reset throws, the models after it are not reset; a failure in
            // cardsModel.Reset, for example, leaves the caller, collections, results and boosts
            // models untouched.
            try
            {
                ResetViewSignal.Dispatch(new ResetViewVO(configModel.isPhone));
                ResetViewPositionSignal.Dispatch(new ResetViewPositionVO(configModel.isPhone));
                gameModel.Reset();
                cardsModel.Reset();
                callerModel.Reset();
                collectionsModel.Reset();
                bingoResultsModel.Reset();
                boostsModel.Reset();
                VBLog.LeaveBreadcrumb("ResetGameStateCommand successful");
            }
            catch (Exception ex)
            {
                LogException logException = new LogException("[ResetGameStateCommand]: GameResetException", ex);
                VBLog.LogHandledException(logException);
            }
            finally
            {
                // In finally so the command is released even after a logged failure.
                Release();
            }
        }
    }
}
