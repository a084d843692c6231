/*
 * Works out a card's bingo winnings and dispatches the bingo animation for it, passing a pattern
 * count that is 0 whenever a bonus pattern has formed on the card.
 */
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
	public class PlayBingoAnimationCommand : VBCommand
	{
		[Inject]
		public int cardId { get; set; }

		[Inject]
		public BingoResultsModel resultsModel { get; set; }

		[Inject]
		public ConfigModel configModel { get; set; }

		[Inject]
		public GameModel gameModel { get; set; }

		[Inject]
		public OnPlayBingoAnimation OnPlayBingoAnimation { get; set; }


		public override void Execute()
		{
			base.Execute();
			BingoResult result = resultsModel.resultForCard(cardId);
			bool hasBonusPatterns = false;
			for(int patternIndex = 0; patternIndex < result.bingoPatternsFormed.Count; patternIndex++)
			{
				if(result.bingoPatternsFormed[patternIndex].patternType == "bonus")
				{
					hasBonusPatterns = true;
					break;
				}

			}
			// Get latest bingo
			result.UpdateCompletedBingo();
			// UpdateCompletedBingo runs first so that completedPatternIds is current when the
			// animation count is read.
			UpdateBingoWinnings(result);

			// Send patterns count without bonus patterns.
			OnPlayBingoAnimation.Dispatch(cardId,hasBonusPatterns ? 0 : (result.completedPatternIds.Count - result.bonusBingoCount));   
		}

		/// <summary>
		/// Winnings are bet per card times multipliers from configModel. Above three bingos, when
		/// the last normal multiplier is positive, each bingo beyond three pays that multiplier and
		/// the first three pay the third entry. Otherwise the entry at bingoCount - 1 is used, so
		/// the list needs at least bingoCount entries. Bonus bingos add bonusBingoCount times bet
		/// times the first bonus multiplier. Example: bet 100, normal [1, 3, 6, 10], bonus [5], 5
		/// bingos and 1 bonus give 100*10*2 + 100*6 + 1*100*5 = 3100.
		/// </summary>
		public void UpdateBingoWinnings(BingoResult result)
		{
			var bingoWinnings = 0UL;
			var comboMultiplier = configModel.normalPatternsMultiplier[configModel.normalPatternsMultiplier.Count - 1];
			var bonusMultiplier = configModel.bonusPatternsMultiplier[0];

			if (comboMultiplier > 0 && result.bingoCount > 3)
			{
				bingoWinnings = (ulong)gameModel.betPerCard * (ulong)(comboMultiplier * (result.bingoCount - 3));
				bingoWinnings += (ulong)gameModel.betPerCard * (ulong)configModel.normalPatternsMultiplier[2];
			}
			else if (result.bingoCount > 0)
			{
				bingoWinnings += (ulong)gameModel.betPerCard * (ulong)(configModel.normalPatternsMultiplier[result.bingoCount - 1]);
			}

			bingoWinnings += (ulong)result.bonusBingoCount * (ulong)gameModel.betPerCard * ((ulong)bonusMultiplier);
			result.bingoWinnings = bingoWinnings;
		}
	}
}
