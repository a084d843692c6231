using Zenject;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// Daubs the numbers waiting in callerModel.numbersToAutodaub on every selected card, with the
    /// daub type of the boost or wild ball that placed them. Each matching cell goes through OnDaub,
    /// so the usual checks (called ball, not yet daubed) still apply.
    /// </summary>
    public class OnAutoDaubCommand : VBCommand
    {
        [Inject]
        public ENUM_DAUB_TYPE daubType { get; set; }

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

            foreach (var ball in callerModel.numbersToAutodaub.ToArray())
            {
                for (int i = 0; i < gameModel.cardsSelected; i++)
                {
                    var cells = cardsModel.GetCellsDataForCard(i);

                    for (int j = 0; j < cells.Count; j++)
                    {
                        if (cells[j] == ball)
                        {
                            onDaub.Dispatch(new DaubVO(i, j, daubType));
                        }
                    }
                }
            }
        }
    }
}
