/*
 * Shows the end-of-round result dialog and then resets the game state. It sets the state to
 * GAME_END, builds a title and a formatted payout from the game-over data, and picks the
 * play-again popup when vo.isContinue is set or the on-menu popup otherwise. It dispatches that
 * popup and then the reset.
 */
using Zenject;

namespace com.norvedor.videobingo
{
    public class ShowGameOverDialogCommand : VBCommand
    {
        [Inject]
        public GameOverDataVO vo { get; set; }

        [Inject]
        public ConfigModel configModel { get; set; }

        [Inject]
        public ResetGameStateSignal ResetGameStateSignal { get; set; }

        [Inject]
        public ShowDialogSignal showDialogSignal { get; set; }

        [Inject]
        public GameModel gameModel { get; set; }

        public override void Execute()
        {
            base.Execute();

            gameModel.gameState = ENUM_GAME_STATE.GAME_END; 
            // Only a positive payout counts as a win; zero gives "Try Again" with "0", and a
            // negative value never reaches the ulong cast.
            bool hasPayout = vo.totalPayout > 0;
            string title = (hasPayout) ? "You Win!" : "Try Again";
            string totalPayout = (hasPayout) ? Utility.FormatNumber((ulong)vo.totalPayout) : "0";
            IDialog popup = null;
            IDialogVO popupVO = null;
            if (vo.isContinue)
            {
                popup = ReferenceCache.instance.gameObjectRefs.GetGameOverPopup();
                popupVO = new PlayAgainDialogVO("", title, totalPayout, vo.totalPayout, hasPayout, vo.hasBingo, vo.bingoPayouts);
            }
            else
            {
                popup = ReferenceCache.instance.gameObjectRefs.GetGameOverOnMenuPopup();
                popupVO = new GameOverDialogVO("", title, totalPayout, vo.totalPayout, hasPayout, vo.hasBingo, vo.bingoPayouts);
            }
            // The dialog is dispatched first, with values taken from vo, before the reset is
            // requested.
            showDialogSignal.Dispatch(popupVO, popup);
            ResetGameStateSignal.Dispatch();
        }
    }
}
