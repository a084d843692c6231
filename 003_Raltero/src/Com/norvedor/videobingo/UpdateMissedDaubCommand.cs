/*
 * For each selected card, counts the cells whose number has been called but that are not daubed.
 * It dispatches that count together with the card index.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Zenject;

namespace com.norvedor.videobingo
{
    public class UpdateMissedDaubCommand : VBCommand
    {
        [Inject]
        public CardsModel cardsModel { get; set; }
        [Inject]
        public GameModel gameModel { get; set; }
        [Inject]
        public CallerModel callerModel { get; set; }
        [Inject]
        public OnUpdateMissedDaubCount OnUpdateMissedDaubCount { get; set; }

        public override void Execute()
        {
            base.Execute();
            List<int> calledBalls = callerModel.calledBalls;
            // gameModel.cardsSelected sets the card count. One signal is dispatched per card,
            // including cards with zero misses.
            int numCards = gameModel.cardsSelected;
            for (int cardIndex = 0; cardIndex < numCards; cardIndex++)
            {
                int missedDaubs = 0;
                List<int> cardData = cardsModel.GetCellsDataForCard(cardIndex);
                for (int cellIndex = 0; cellIndex < cardData.Count; cellIndex++)
                {
                    int cellData = cardData[cellIndex];
                    // Cell values below 1 are skipped. Example: a card holding 5, 12 and 0, with 5
                    // and 12 called and only 5 daubed, gives 1.
                    if (cellData >= 1 && calledBalls.Contains(cellData) && !cardsModel.IsCellDaubed(cardIndex, cellIndex))
                    {
                        missedDaubs++;
                    }
                }
                OnUpdateMissedDaubCount.Dispatch(missedDaubs, cardIndex);
            }
        }
    }
}
