using System.Collections.Generic;
using Zenject;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// Ends the round on the server: the daubed cells of the played cards are sent to be verified
    /// against the called balls, the verified payout and balance go into the game-over data, the
    /// balance before the win is set and the game-over dialog shown (it adds the win), after the big-win dialog for a Mega bingo.
    /// </summary>
    public class GameEndCallCommand : VBCommand
    {
        [Inject] public GameOverDataVO vo { get; set; }
        [Inject] private IVBNetworkService networkService;
        [Inject] public GameModel gameModel { get; set; }
        [Inject] public CardsModel cardsModel { get; set; }
        [Inject] public SetTokenBalanceSignal setTokenBalanceSignal { get; set; }
        [Inject] public ShowGameOverDialog showGameOverDialog { get; set; }
        [Inject] public BigWinShareSignal bigWinShareSignal { get; set; }

        public override void Execute()
        {
            base.Execute();
            var spinParameters = new VBSpinParameters(gameModel.betPerCard, 1);
            spinParameters.cardCount = gameModel.cardsSelected;
            spinParameters.verifyBingo = true;
            spinParameters.daubedBallList = cardsModel.GetDaubResultForCards(gameModel.cardsSelected);
            spinParameters.isBonusPatternSelected = gameModel.isBonusPatternSelected || gameModel.isComboSelected;
            spinParameters.isExtraPatternSelected = gameModel.isExtraPatternSelected || gameModel.isComboSelected;
            networkService.VerifyBingo(spinParameters, OnVerified);
            Retain();
        }

        private void OnVerified(VBSpinResult result)
        {
            try
            {
                if (result != null)
                {
                    vo.totalPayout = result.TotalPayout;
                    vo.hasBingo = result.Outcomes != null && result.Outcomes.Count > 0;
                    vo.bingoPayouts = new Dictionary<string, BingoPayoutVO>();
                    if (result.Outcomes != null)
                    {
                        foreach (var outcome in result.Outcomes)
                        {
                            BingoPayoutVO payout;
                            if (!vo.bingoPayouts.TryGetValue(outcome.patternType, out payout))
                            {
                                payout = new BingoPayoutVO(0, 0);
                                vo.bingoPayouts[outcome.patternType] = payout;
                            }
                            payout.bingoCount++;
                            payout.bingoWinning += outcome.payout;
                        }
                    }
                    if (result.state != null)
                    {
                        vo.tokenBalance = result.state.TokenBalance;
                        // The win is left out: the results dialog adds it when its coins land.
                        setTokenBalanceSignal.Dispatch(result.state.TokenBalance - vo.totalPayout, false);
                    }
                }
                VBLog.LeaveBreadcrumb("[GameEndCallCommand]: payout " + vo.totalPayout);
                // A Mega bingo (the top bingo count on a card) is the round's big win: its share dialog comes before the results.
                if (vo.bingoPayouts != null && vo.bingoPayouts.ContainsKey(ENUM_PAYOUT_BINGO_TYPE.Mega.ToString()))
                    bigWinShareSignal.Dispatch(Utility.FormatNumber((ulong)vo.totalPayout));
                showGameOverDialog.Dispatch(vo);
            }
            finally
            {
                Release();
            }
        }
    }
}
