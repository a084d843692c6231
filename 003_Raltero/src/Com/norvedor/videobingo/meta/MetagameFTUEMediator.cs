/*
 * Shows the first-time tutorial popups for the wager, main game and meta game screens when the
 * matching signals fire, but only for players new to the metagame. Each handler unsubscribes
 * itself before showing its popups, so a screen's set is shown at most once per mediator lifetime.
 * If the player is not new, the handler stays subscribed and checks again on the next dispatch.
 * The popup lists come from the view, grouped by screen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta
{
    public class MetagameFTUEMediator : VBSceneMediator
    {
        private MetagameFTUEView _view;

        [Inject]
        public MetaFTUEShowIntroSignal onIntroSignal
        {
            get; set;
        }
        [Inject]
        public MetaFTUEShowHowToPlaySignal onHowToPlaySignal
        {
            get; set;
        }
        [Inject]
        public MetaFTUEShowInfoSignal onShowInfoSignal
        {
            get; set;
        }
        [Inject]
        public PlayerModel PlayerModel
        {
            get; set;
        }

        [Inject]
        public ShowDialogSignal showDialogSignal
        {
            get; set;
        }
        [Inject]
        public DialogManager dialogManager;
        [Inject]
        public new MetagameFTUEView view
        {
            get
            {
                return _view;
            }
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            // The view's dialogManager is assigned here rather than injected, and CloseActivePopup
            // depends on it.
            view.dialogManager = dialogManager;
            onIntroSignal.AddListener(OnShowWager);
            onHowToPlaySignal.AddListener(OnShowMainScreen);
            onShowInfoSignal.AddListener(OnShowMetaScreen);
        }

        void OnShowMainScreen()
        {
            if (PlayerModel.IsUserNewToMetagame)
            {
                // Unsubscribing first stops later dispatches of this signal from showing the set
                // again.
                onHowToPlaySignal.RemoveListener(OnShowMainScreen);
                ShowPopupsForScreen(ENUM_META_FTUE_SCREEN.MAIN_GAME);
            }
                
        }

        void OnShowMetaScreen()
        {
            if (PlayerModel.IsUserNewToMetagame)
            {
                onShowInfoSignal.RemoveListener(OnShowMetaScreen);
                ShowPopupsForScreen(ENUM_META_FTUE_SCREEN.META_GAME);
            }
                
        }
        void OnShowWager()
        {
            if (PlayerModel.IsUserNewToMetagame)
            {
                onIntroSignal.RemoveListener(OnShowWager);
                ShowPopupsForScreen(ENUM_META_FTUE_SCREEN.WAGER);
            }
                
        }

        void ShowPopupsForScreen(ENUM_META_FTUE_SCREEN screen)
        {
            // Expects the view to have an entry for this screen, since GetPopupForScreen returns
            // null when there is none.
            List<DialogSceneView> popups = view.GetPopupForScreen(screen);
            for (int i = 0; i < popups.Count; i++)
            {
                // Each popup gets its own empty DialogVO and is dispatched in list order.
                showDialogSignal.Dispatch(new DialogVO(), popups[i]);
            }
        }

        public override void Cleanup()
        {
            try
            {
                // All three are removed here, because a handler only removes itself when it runs
                // for a new player.
                onIntroSignal.RemoveListener(OnShowWager);
                onHowToPlaySignal.RemoveListener(OnShowMainScreen);
                onShowInfoSignal.RemoveListener(OnShowMetaScreen);
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[MetagameFTUEMediator]: Cleanup: Error", e));
            }
            finally
            {
                base.Cleanup();
            }
        }


    }//CLASS
}
