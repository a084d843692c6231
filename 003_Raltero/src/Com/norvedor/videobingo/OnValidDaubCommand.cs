/*
 * Processes a daub already accepted for one card. It reports the daub and checks every available
 * pattern against the card's daub data, recording new bingos and sorting them into bonus,
 * additional or combo counts. It then refreshes anticipation highlights for patterns close to
 * completion and forwards collectible cells while the meta game or puzzle is active. The bingo
 * animation is triggered when any bingo formed, and the command releases itself at the end.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Raltero.Services.NetworkServices;
using Zenject;

namespace com.norvedor.videobingo
{
	public class OnValidDaubCommand : VBCommand 
	{

		[Inject]
		public DaubVO vo { get; set; }

		[Inject]
		public PatternsModel patternsModel { get; set; }

		[Inject]
		public CardsModel cardsModel { get; set; }

		[Inject]
		public BingoResultsModel resultsModel { get; set; }

		[Inject]
		public CallerModel callerModel { get; set; }

		[Inject]
		public ProgressionModel progressionModel { get; set; }

		[Inject]
		public UpdateMissedDaubCount UpdateMissedDaubCount { get; set; }

		[Inject]
		public OnBingo OnBingo { get; set; }

		[Inject]
		public HighlightBingoAnticipation HighlightBingoAnticipation { get; set; }

		[Inject]
		public ResetBingoAnticipationHighlight ResetBingoAnticipationHighlight { get; set; }

		[Inject]
		public GameModel gameModel { get; set; }

		[Inject]
		public OnDaubCollectible OnDaubCollectible { get; set; }
		
		[Inject] 
		public PlayBingoAnimation PlayBingoAnimation { get; set; }

		[Inject]
		private IContainerManager containerManager;
		
		public override void Execute()
		{
			// Each daub is reported as a single ball daubed.
			var totalBallsDaubed = 1;

			containerManager.SendDaubEvent(totalBallsDaubed);
			UpdateMissedDaubCount.Dispatch();

			var result = resultsModel.resultForCard(vo.cardId);
			var cardDaubData = cardsModel.GetDaubDataForCardAsNestedList(vo.cardId);
			var availablePatternTypes = patternsModel.availablePatternTypes;
			var additionalPatternsCount = 0;
			var bonusPatternsCount = 0;
			var comboPatternsCount = 0;
			List<Pattern> bingoPatternsFormed_List = new List<Pattern>();
			foreach (String patternType in availablePatternTypes)
			{
				List<Pattern> availablePatterns = patternsModel.GetPatternsByType(patternType);
				foreach (Pattern pattern in availablePatterns)
				{
					// A pattern counts only when its overlay matches the daub data and
					// IsValidMatch accepts it for this result. Each accepted pattern is added to
					// the result immediately, so later checks in the same loop see the bingos
					// already found.
					if (result.IsMatching(pattern.overlay, cardDaubData)
						&& result.IsValidMatch(result, pattern.patternId)) 
					{
						if (patternType == "bonus")
						{
							bonusPatternsCount++;
						} 
						else
						{
							// Non-bonus bingos are split by the card's existing non-bonus total:
							// with bingoCount 3 and bonusBingoCount 0 before this pattern, it
							// becomes a combo; with a total of 2 it is an additional pattern.
							if (result.bingoCount - result.bonusBingoCount >= 3)
							{
								comboPatternsCount++;
							}
							else
							{
								additionalPatternsCount++;
							}
						}
						result.addBingo(pattern);
						bingoPatternsFormed_List.Add(pattern);
					}
				}
			}

			// OnBingo fires once per daub for the card, however many patterns the daub completed,
			// and before the analytics event and the animation.
			if (bingoPatternsFormed_List.Count != 0)
			{
				OnBingo.Dispatch(vo.cardId);
			}

			if (additionalPatternsCount > 0 || bonusPatternsCount > 0 || comboPatternsCount > 0)
			{
				containerManager.SendBingoEvent(additionalPatternsCount, bonusPatternsCount, comboPatternsCount);
			}

			foreach (String patternType in availablePatternTypes)
			{
				List<Pattern> availablePatterns = patternsModel.GetPatternsByType(patternType);
				foreach (Pattern pattern in availablePatterns)
				{
					// getAnticipationIndex returns -1 when the pattern is not close to completion;
					// any other value is stored under the pattern id and highlighted on this card.
					int index = result.getAnticipationIndex(pattern.overlay, cardDaubData);
					if (index != -1)
					{
						result.addAnticipationIndex(pattern.patternId, index);
						HighlightBingoAnticipation.Dispatch(new BingoAnticipationVO(vo.cardId, index));
					}
				}
			}

			/// Collectible
			if (progressionModel.isMetaGameActive || progressionModel.isPuzzleActive)
			{
				if(cardsModel.IsCollectibleCell(vo.cardId, vo.cellId))
				{
					OnDaubCollectible.Dispatch(new CollectibleDaubVO(vo.cardId, vo.cellId, cardsModel.GetCollectibleCellId(vo.cardId, vo.cellId), 1));
				}
			}

			if(bingoPatternsFormed_List.Count != 0)
			{
				PlayBingoAnimation.Dispatch(vo.cardId);
			}

			// reset anticipation highlights on all cards
			int gameCardsSelected = gameModel.cardsSelected;
			// Card ids are taken as 0 to cardsSelected - 1, and a reset is dispatched for each
			// cell index in every pattern's anticipation list on each card.
			for(int i = 0; i < gameCardsSelected; i++)
			{
				foreach(KeyValuePair<int,List<int>> key in resultsModel.resultForCard(i).activeAnticipation)
				{
					foreach(int cellIndex in key.Value)
					{
						ResetBingoAnticipationHighlight.Dispatch(new BingoAnticipationVO(i,cellIndex));
					}
				}
			}
			
			Release();
		}
	}
}
