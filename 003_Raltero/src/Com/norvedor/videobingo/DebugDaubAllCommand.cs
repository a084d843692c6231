/*
 * For every called ball, scans the cells of each selected card and dispatches a normal daub
 * wherever a cell value equals that ball.
 */
using Zenject;

namespace com.norvedor.videobingo
{
    public class DebugDaubAllCommand : VBCommand
    {
        [Inject]
        public CardsModel cardsModel { get; set; }

        [Inject]
        public CallerModel callerModel { get; set; }

        [Inject]
        public GameModel gameModel { get; set; }

        [Inject]
        public OnDaub onDaub { get; set; }

        public override void Execute()
        {
            base.Execute();

            var balls = callerModel.calledBalls;

            foreach (var ball in balls)
            {
                // Only the first cardsSelected cards are searched.
                for (int i = 0; i < gameModel.cardsSelected; i++)
                {
                    var cells = cardsModel.GetCellsDataForCard(i);

                    for(int j = 0; j < cells.Count; j++)
                    {
                        if (cells[j] == ball)
                        {
                            // The daub carries card index i and cell position j, one per matching
                            // cell.
                            onDaub.Dispatch(new DaubVO(i, j, ENUM_DAUB_TYPE.NORMAL));
                        }
                    }
                }
            }
        }
    }
}
