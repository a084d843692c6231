/*
 * Records collectibles daubed on a card and reports them to the server; when a puzzle is active it
 * does nothing. For non-wild calls outside PathFinder, it disables the meta game button and raises
 * a pending counter shared in gameModel; the response handler lowers that counter and re-enables
 * the button once it reaches zero.
 */
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
	public class OnDaubCollectibleCommand : VBCommand
	{

		[Inject]
		public CollectibleDaubVO vo { get; set; }

		[Inject]
		public CardsModel cardsModel { get; set; }

		[Inject]
		public GameModel gameModel { get; set; }

		[Inject]
		public CollectionsModel collectionsModel { get; set; }

		[Inject]
		public ProgressionModel progressionModel { get; set; }

		[Inject]
		public UpdateCollectibleCount UpdateCollectibleCount { get; set; }

		[Inject]
		public CallerModel callerModel { get; set; }

		[Inject] 
		private IVBNetworkService networkService;
		[Inject] 
		private ToggleInteraction toggleInteraction;
		
		public override void Execute()
		{
			base.Execute();

			if (progressionModel.isPuzzleActive) return;
			
			collectionsModel.AddCollectible(vo.collectibleId, vo.count);

			collectionsModel.collectiblesInSession += vo.count;

            // The collectible is counted locally before the request. When the current call is a
            // wild ball, the request is sent without a callback, so it is neither tracked as
            // pending nor waited on.
            if (callerModel.GetCurrentBall().ballType.Equals("wild"))
            {
                networkService.CollectibleDaub( vo.collectibleId, vo.count, gameModel.gameVersion, null);
            }
            else
            {
                networkService.CollectibleDaub( vo.collectibleId, vo.count, gameModel.gameVersion, OnResponseReceived);
                if (gameModel.mainGameType != E_MAIN_GAME_TYPE.PathFinder)
                {
                    ToggleMetaGameButton(false);
                    gameModel.numofCollectiblesRequestPending++;
                    this.Retain();
                }

            }
		}

		private void OnResponseReceived()
		{
			if (gameModel.mainGameType != E_MAIN_GAME_TYPE.PathFinder)
			{
				gameModel.numofCollectiblesRequestPending--;
				// The check uses <= 0, so a counter that has dropped below zero also re-enables
				// the button.
				if (gameModel.numofCollectiblesRequestPending <= 0)
				{
					ToggleMetaGameButton(true);
					this.Release();
				}
			}
		}

		private void ToggleMetaGameButton(bool isEnable)
		{
			toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME_META_GAME_BTN, isEnable));
		}
	}
}
