/*
 * Connects the card-count selector to the game model. On init it builds the view, subscribes to
 * its card-selected signal and shows the model's current count. Each pick plays a click, stores
 * the count in gameModel.cardsSelected and broadcasts it through OnCardsSelectionChanged; Cleanup
 * unsubscribes and logs any error instead of throwing it.
 */
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    public class CardsSelectionMediator : VBSceneMediator
    {
        private CardsSelectionView _view;
        [Inject]
        public CardsSelectionView view
        {
            get { return _view; }
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        [Inject] public GameModel gameModel { get; set; }
        [Inject] public OnCardsSelectionChanged OnCardsSelectionChanged { get; set; }

        [Inject]
        private CommonGameObjectRefs commonGameObjectRefs;

        public override void OnInit()
        {
            base.OnInit();
            // InitView must run before AddListener because InitView is what creates the
            // onCardSelected signal.
            view.InitView();
            view.onCardSelected.AddListener(OnCardsSelected);
            view.UpdateCardSelection(gameModel.cardsSelected);
        }

        private void OnCardsSelected(int index)
        {
            commonGameObjectRefs.GetAudioController().PlaySound("Click", false);
            gameModel.cardsSelected = index;
            // Dispatches the model value just written, so every listener of the signal reads the
            // same count the model now holds.
            OnCardsSelectionChanged.Dispatch(gameModel.cardsSelected);
        }

        public override void Cleanup()
        {
            try
            {
                view.onCardSelected.RemoveListener(OnCardsSelected);
                base.Cleanup();
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[CardsSelectionMediator]: Cleanup: Error", e));
            }
        }
    }
}
