/*
 * Resets the game-end countdown to 60. It then sends the start event to the container manager with
 * the total bet, bet per card, card count and the selected extras. The command neither retains nor
 * releases itself.
 */
using Zenject;

namespace com.norvedor.videobingo
{
    public class StartGameCommand : VBCommand
    {
        [Inject]
        private IContainerManager containerManager;

        [Inject]
        public GameModel gameModel { get; set; }

        public override void Execute()
        {
            gameModel.gameEndRemainingTime = 60;

            containerManager.SendStartEvent(gameModel.GetTotalBet(),
                gameModel.betPerCard,
                gameModel.cardsSelected,
                gameModel.isExtraPatternSelected,
                gameModel.isBonusPatternSelected,
                gameModel.isWildBallSelected,
                gameModel.isComboSelected);
        }
    }
}
