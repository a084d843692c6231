using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
	/// <summary>
	/// This is the command where actual calculations should happen for bet amounts
	/// call this when bet amount is changed
	/// </summary>
	public class BetAmountUpdateCommand : VBCommand
	{
		[Inject] public int betIndex { get; set; }
		[Inject] public GameModel gameModel { get; set; }
		[Inject] public OnBetAmountChanged onBetAmountChanged { get; set; }
		[Inject] private IVBProgressiveJackpotService progressiveJackpotService { get; set; }

		public override void Execute()
		{
			base.Execute();
			// Store the index first; betPerCard and GetBetAmount both read the model after this.
			gameModel.betIndex = betIndex;
			onBetAmountChanged.Dispatch(gameModel.betPerCard);
			// The jackpot is set from the bet amount at the new index.
			progressiveJackpotService.SetJackPot(gameModel.GetBetAmount(gameModel.betIndex));
		}
	}
}
