/*
 * Shows the popup announcing an unlocked game and forwards the user's choices to
 * UnlockedGamePresenter through events. SetParams fills the name and asks the presenter for the
 * icon. PlayGame hands over the game ID and SKU, and the close button reports play-later.
 */
using System;
using Frame.ScreenManagement;
using Raltero.Common.Logger;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Modules.Level
{
    public class UnlockedGamePopupView : PopupScreenView
    {
        public event Action<string, string> OnPlayGameEvent;
        public event Action<string> OnGameSKUSet;
        public event Action OnPlayLater;

        [SerializeField] private Image _gameIcon = null;
        [SerializeField] private TextMeshProUGUI _gameName = null;

        [SerializeField] private float timeUntilLoadGame = 1f;
        
        private UnlockedGamePopupParams _params;
        private Presenter<UnlockedGamePopupView> _presenter;

        [Inject]
        private void Init(Presenter<UnlockedGamePopupView> presenter)
        {
            _presenter = presenter;
            _presenter.RegisterView(this);
        }

        public override void SetParams(object paramsObject)
        {
            base.SetParams(paramsObject);
            _params = (UnlockedGamePopupParams) paramsObject;
            _gameName.text = _params.GameName;

            // The close button reports play-later to the presenter.
            CloseButton.onClick.AddListener(() => OnPlayLater?.Invoke());
            // Raises the event with the game ID rather than the SKU; the presenter builds the icon
            // asset name from it.
            OnGameSKUSet?.Invoke(_params.GameID);
        }

        public void SetGameIcon(Sprite icon)
        {
            _gameIcon.sprite = icon;
        }

        public void PlayGame()
        {
            OnPlayGameEvent?.Invoke(_params.GameID, _params.ProductSku);
            CleanButtons();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            _presenter.Dispose();
        }


        /// <summary>
        /// How long the presenter waits after starting to close the popup before loading the game.
        /// </summary>
        public float TimeUntilStartGame => timeUntilLoadGame;
    }
}
