/*
 * Records the number chosen for a wild ball and highlights where it sits on the cards. Earlier
 * selection highlights are removed and the list is reset, then each card is scanned for the
 * number. The number is stored on the game model, where WildBallConfirmCommand reads it.
 */
using System.Collections.Generic;
using Zenject;

namespace com.norvedor.videobingo
{
    public class WildBallSelectionCommand : VBCommand
    {
        [Inject]
        public int selectedNumber { get; set; }

        [Inject]
        public GameModel gameModel { get; set; }

        [Inject]
        public CardsModel cardsModel { get; set; }

        [Inject]
        public RemoveHighlightWildBallSelection RemoveHighlightWildBallSelection { get; set; }

        [Inject]
        public HighlightWildBallSelection HighlightWildBallSelection { get; set; }

        public override void Execute()
        {
            // The selection list is created on first use and reused afterwards, being cleared only
            // after its highlights are removed.
            if (gameModel.selectedWildBallCells == null)
                gameModel.selectedWildBallCells = new List<WildBallSelectionVO>();
            else
            {
                foreach (var vo in gameModel.selectedWildBallCells)
                {
                    RemoveHighlightWildBallSelection.Dispatch(vo);
                }

                gameModel.selectedWildBallCells.Clear();
            }

            int numCards = cardsModel.numCards;
            for (int cardIndex = 0; cardIndex < numCards; cardIndex++)
            {
                List<int> numsData = cardsModel.GetCellsDataForCard(cardIndex);
                for (int elementIndex = 0; elementIndex < numsData.Count; elementIndex++)
                {
                    if (numsData[elementIndex] == selectedNumber)
                    {
                        WildBallSelectionVO vo = new WildBallSelectionVO(cardIndex, elementIndex);
                        gameModel.selectedWildBallCells.Add(vo);
                        HighlightWildBallSelection.Dispatch(vo);
                        // Only the first matching cell per card is taken. Example: with 3 cards
                        // and the number on cards 0 and 2, two cells are selected.
                        break;
                    }
                }
            }

            gameModel.selectedWildBallNumber = selectedNumber;

            Release();
        }
    }
}
