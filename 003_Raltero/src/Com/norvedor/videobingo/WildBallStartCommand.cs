/*
 * Enters wild ball mode. It sets the wild ball flag, disables the main game meta game button, and
 * hides the token panel unless the new toolbar is active. It then pauses the caller with the wild
 * ball pause type and marks called but undaubed cells as unavailable.
 */
using Object = UnityEngine.Object;

namespace com.norvedor.videobingo
{
    using Zenject;

    public class WildBallStartCommand : VBCommand
    {
        [Inject]
        public GameModel gameModel { get; set; }

        [Inject]
        public CallerModel callerModel { get; set; }

        [Inject]
        public CardsModel cardsModel { get; set; }

        [Inject]
        public CallerPauseStateUpdate CallerPauseStateUpdate { get; set; }

        [Inject]
        public HighlightNumberUnavailable HighlightNumberUnavailable { get; set; }

        [Inject]
        public ToggleInteraction toggleInteraction { get; set; }

        [Inject]
        public ConfigModel configModel { get; set; }

        [Inject]
        private CommonGameObjectRefs commonGameObjectRefs;

        public override void Execute()
        {
            gameModel.isWildBallActive = true;

            // wildball feature has its own button which will be used to quit this mode so disable the caller one.
            toggleInteraction.Dispatch(new InteractionVO(UIConstants.MAIN_GAME_META_GAME_BTN, false));

            if (!configModel.IsNewToolbarActive)
            {
                commonGameObjectRefs.GetCommonHud(ConfigModel.DeviceType).GetComponentInChildren<HUDTokenView>(true).ShowTokenBalancePanel(false);
            }

            CallerPauseStateUpdate.Dispatch(true, ENUM_CALLER_PAUSE_TYPE.WILDBALL);

            int numCards = cardsModel.numCards;
            for (int i = 0; i < numCards; i++)
            {
                var data = cardsModel.GetCalledNumberDataForCard(i);
                for (int j = 0; j < data.Count; j++)
                {
                    // A 1 in the called-number data marks a called cell, and only those not yet
                    // daubed are highlighted. Example: on a card with cells 2 and 7 called and 7
                    // daubed, only cell 2 gets the highlight.
                    if (data[j] == 1 && !cardsModel.IsCellDaubed(i, j))
                    {
                        HighlightNumberUnavailable.Dispatch(new CalledCardNumberVO(i, j));
                    }
                }
            }

            // Release ends the command at once. The mode itself persists through isWildBallActive
            // until WildBallConfirmCommand clears it.
            Release();
        }
    }
}
