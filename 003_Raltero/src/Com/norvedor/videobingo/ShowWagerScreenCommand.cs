/*
 * Brings up the wager screen with its input enabled. It starts a tutorial where the player needs
 * one, resumes the game if any pause flag is set, and sets the game state to wager screen.
 */
using Zenject;

namespace com.norvedor.videobingo
{
    public class ShowWagerScreenCommand : VBCommand
    {
        [Inject]
        public PlayerModel playerModel { get; set; }

        [Inject]
        public FTUEDataModel ftueModel { get; set; }

        [Inject]
        public GameModel gameModel { get; set; }

        [Inject]
        public ToggleInteraction ToggleInteraction { get; set; }

        [Inject]
        public ShowWagerScreenFTUE ShowWagerScreenFTUE { get; set; }
        [Inject]
        public VbSendAnalytics VbSendAnalytics { get; set; }

        [Inject]
        public MetaFTUEShowIntroSignal metaFTUEIntro { get; set; }

        [Inject]
        public ResumeGameSignal resumeGameSignal { get; set; }

        [Inject]
        public CommonGameObjectRefs commonGameObjectRefs { get; set; }

        public override void Execute()
        {
            base.Execute();

            ToggleInteraction.Dispatch(new InteractionVO(UIConstants.WAGER_SCREEN, true));
            commonGameObjectRefs.GetScreenTransition().SetWagerScreenActive();

            // First-time users get the wager screen tutorial. Only users who are not first-time
            // but are new to the meta game get the meta game intro and a start analytics event.
            if (playerModel.IsFirstTimeUser)
            {
                ShowWagerScreenFTUE.Dispatch(ftueModel.GetWagerScreenData());
            }
            else if (playerModel.IsUserNewToMetagame)
            {
                metaFTUEIntro.Dispatch(); // Start metagame FTUE
                VbAnalyticsVO analyticVO = new VbAnalyticsVO(VB_ANALYTICS_EVENTS.FtueTlc, new object[]{"start"});
                VbSendAnalytics.Dispatch(analyticVO);
            }

            // Any non-zero pause flag value triggers a resume, and the resume always uses the meta
            // game pause type.
            if(gameModel.pauseFlags.value != 0)
            {
                resumeGameSignal.Dispatch(ENUM_PAUSE_TYPE.METAGAME);
            }

            gameModel.gameState = ENUM_GAME_STATE.WAGER_SCREEN;
        }

    }
}
