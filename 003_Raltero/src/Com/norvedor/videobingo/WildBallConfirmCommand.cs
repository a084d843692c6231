/*
 * Commits the selected wild ball number. It clears the unavailable and selection highlights,
 * records the number as called, and replaces matching entries in the upcoming ball list. It then
 * announces and auto-daubs the number, ends wild ball mode and shows the token panel again.
 */
using Zenject;

namespace com.norvedor.videobingo
{
    public class WildBallConfirmCommand : VBCommand
    {
        [Inject]
        public GameModel gameModel { get; set; }

        [Inject]
        public ConfigModel configModel { get; set; }

        [Inject]
        public CallerModel callerModel { get; set; }

        [Inject]
        public CardsModel cardsModel { get; set; }

        [Inject]
        public RemoveHighlightNumberUnavailable RemoveHighlightNumberUnavailable { get; set; }

        [Inject]
        public RemoveHighlightWildBallSelection RemoveHighlightWildBallSelection { get; set; }

        [Inject]
        public OnBingoNumberCallSignal OnBingoNumberCallSignal { get; set; }

        [Inject]
        public OnAutoDaub OnAutoDaub { get; set; }

        [Inject]
        public WildBallConfirmedSignal wildBallConfirmedSignal { get; set; }

        [Inject]
        private CommonGameObjectRefs commonGameObjectRefs;


        public override void Execute()
        {
            // Every called cell (value 1) has its unavailable highlight removed, whether daubed or
            // not.
            for (int x = 0; x < cardsModel.numCards; x++)
            {
                var data = cardsModel.GetCalledNumberDataForCard(x);
                for (int i = 0; i < data.Count; i++)
                {
                    if (data[i] == 1)
                    {
                        RemoveHighlightNumberUnavailable.Dispatch(new CalledCardNumberVO(x, i));
                    }
                }
            }

            // A null selection list means nothing was highlighted, so removal is skipped.
            if (gameModel.selectedWildBallCells != null)
            {
                foreach (var vo in gameModel.selectedWildBallCells)
                {
                    RemoveHighlightWildBallSelection.Dispatch(vo);
                }
            }

            //add to caller ball played list
            callerModel.calledBalls.Add(gameModel.selectedWildBallNumber);

            //replace caller ball list element with wildball number
            for (int ballIndex = 0; ballIndex < callerModel.ballsToCall.Count; ballIndex++)
            {
                // Balls are compared as strings, so the number is converted with ToString. Every
                // matching index is replaced, not just the first.
                if (callerModel.ballsToCall[ballIndex].ballNumber == gameModel.selectedWildBallNumber.ToString())
                {
                    callerModel.ReplaceBallAtIndex(ballIndex);
                }
            }

            //auto daub the number
            var bingoNum = Utility.NumberToBingoNumber(gameModel.selectedWildBallNumber);
            OnBingoNumberCallSignal.Dispatch(bingoNum);
            // The autodaub list is reduced to just the wild ball number before OnAutoDaub fires
            // with the WILD type.
            callerModel.numbersToAutodaub.Clear();
            callerModel.numbersToAutodaub.Add(gameModel.selectedWildBallNumber);

            //clear wildball state
            gameModel.isWildBallActive = false;

            OnAutoDaub.Dispatch(ENUM_DAUB_TYPE.WILD);

            // The token panel is shown again only when the new toolbar is inactive and the device
            // is not a phone.
            if (!configModel.IsNewToolbarActive && !configModel.isPhone)
            {
                commonGameObjectRefs.GetCommonHud(ConfigModel.DeviceType).GetComponentInChildren<HUDTokenView>(true).ShowTokenBalancePanel(true);
            }

            VBLog.LeaveBreadcrumb("Wildball daubed");

            wildBallConfirmedSignal.Dispatch();

            Release();

        }
    }
}
