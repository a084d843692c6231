/*
 * Unity component for one jackpot meter. It holds the game ID, tier, retry settings, texts and UI
 * references set in the inspector, and offers methods that show values, winners, warnings and
 * celebration animations, with no jackpot logic of its own. Start registers it with the injected
 * presenter, Update raises RequestUpdate each frame so the presenter can render, and OnDestroy
 * disposes the presenter. UI references are checked before use, so any of them may be left
 * unassigned.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using TMPro;
using UnityEngine.Serialization;

namespace Raltero.Services.ProgressiveJackpot
{
    public class ProgressiveJackpotDisplayView : MonoBehaviour, IProgressiveJackpotDisplayView
    {
        [Header("Jackpot settings")]
        [SerializeField] private string _gameID;
        [SerializeField] private string _tier;

        [SerializeField] private bool _retryConnection = true;
        [SerializeField] private float _retryConnectionTime = 5.0f;
        [Tooltip("Number of retry attempts to connect to the jackpot. Set 0 to infinite")]
        [SerializeField] private uint _maxConnectionRetries = 5;

        [Header("Display Texts")]
        [SerializeField] private string _winnerAlertMessage = "Winner!";
        [SerializeField] private string _localWinAlertMessage = "You Won";
        [SerializeField] private string _onServiceDownMessage;
        /// <summary>
        /// Formatted with {0} as the minimum bet and {1} as the base jackpot value, both already
        /// formatted by the presenter.
        /// </summary>
        [SerializeField] private string _notQualifyingMessage = "<size=20>Not Elegible. Min bet {0} to qualify</size>\n<size=30>{1}</size>";

        [Header("GUI Settings")]
        [SerializeField] private TMP_Text _valueText;
        [SerializeField] private Text _valueText3D;
        [SerializeField] private TMP_Text _winnerAlertText;
        [SerializeField] private AutoScrollabeJackpotWinner _winnerText;
        [SerializeField] private GameObject _timeoutWarningDecorator;
        [SerializeField] private GameObject _jackpotMeterObject;
        [SerializeField] private GameObject _notQualifyingBetPanel;
        [SerializeField] private TMP_Text _notQualifiyingText;

        [Header("Animator settings")]
        [SerializeField] private Animator _animator;
        /// <summary>
        /// Animator state name played by ReturnToIdle. The three trigger names below are reset
        /// there.
        /// </summary>
        [SerializeField] private string _initialAnimatorState;
        [SerializeField] private string _jackpotWonTrigger;
        [SerializeField] private string _jackpotStartCelebrationTrigger;
        [SerializeField] private string _jackpotEndCelebrationTrigger;

        private Presenter<ProgressiveJackpotDisplayView> _presenter;

        public event Action RequestUpdate;

        public string GameID => _gameID;
        public string Tier => _tier;

        public bool RetryConnection => _retryConnection;
        public float RetryConnectionTime => _retryConnectionTime;
        public uint MaxConnectionRetries => _maxConnectionRetries;

        [Inject]
        private void Init(Presenter<ProgressiveJackpotDisplayView> presenter)
        {
            _presenter = presenter;
        }

        /// <summary>
        /// Registration happens in Start, after injection has set _presenter. During registration
        /// the presenter reads GameID, Tier and the retry settings.
        /// </summary>
        private void Start()
        {
            _presenter.RegisterView(this);
        }

        private void OnDestroy()
        {
            _presenter?.Dispose();
        }

        public void SetNotQualifyingData(string minimumBet, string baseJackpotValue)
        {
            _notQualifiyingText?.SetText(string.Format(_notQualifyingMessage, minimumBet, baseJackpotValue));
        }

        public void ShowNotQualifyingBetPanel(bool show)
        {

            // SetActive is called only when the state actually changes.
            if(_notQualifyingBetPanel != null)
            {
                if (_notQualifyingBetPanel.activeSelf != show)
                    _notQualifyingBetPanel.SetActive(show);
            }
        }

        public void HideDisplay()
        {
            _jackpotMeterObject?.SetActive(false);
            // Disabling the component also stops its Update, so RequestUpdate no longer fires and
            // the presenter stops rendering.
            this.enabled = false;
        }

        /// <summary>
        /// True when either value text exists and is active and enabled. The presenter shows values
        /// and winners only while this holds.
        /// </summary>
        public bool IsDisplayingJackpotValue => (_valueText && _valueText.IsActive()) || (_valueText3D && _valueText3D.IsActive());

        public void SetJackpotText(string text)
        {
            _valueText?.SetText(text);
            
            if (_valueText3D)
            {
                _valueText3D.text = text;
            }
        }

        public void DisplayOnServiceDownText()
        {
            _valueText?.SetText(_onServiceDownMessage);

            if (_valueText3D)
            {
                _valueText3D.text = _onServiceDownMessage;
            }
        }

        public void ShowConnectionWarning(bool show)
        {
            if (_timeoutWarningDecorator && _timeoutWarningDecorator.activeSelf != show)
            {
                _timeoutWarningDecorator?.SetActive(show);
            }
        }

        public void StartJackpotCelebration()
        {
            _winnerAlertText?.SetText(_localWinAlertMessage);

            if (_animator != null)
            {
                _animator.SetTrigger(_jackpotStartCelebrationTrigger);
            }
        }

        public void EndJackpotCelebration()
        {
            if (_animator != null)
            {
                _animator.SetTrigger(_jackpotEndCelebrationTrigger);
            }
        }

        public void ReturnToIdle()
        {
            if (_animator != null)
            {
                // Pending triggers are reset so that one set before the return does not fire
                // afterward. Then the initial state is played.
                _animator.StopPlayback();
                _animator.ResetTrigger(_jackpotWonTrigger);
                _animator.ResetTrigger(_jackpotStartCelebrationTrigger);
                _animator.ResetTrigger(_jackpotEndCelebrationTrigger);
                _animator.Play(_initialAnimatorState);
            }

            _winnerText?.Reset();
        }

        /// <summary>
        /// Unlike DisplayWinner, this leaves the alert text and the won trigger alone. The local
        /// alert text is set by StartJackpotCelebration.
        /// </summary>
        public void DisplayLocalWinner(string winnerName)
        {
            _winnerText?.Reset();
            _winnerText?.SetWinner(winnerName);
            _winnerText?.StartDisplay();
        }

        public void DisplayWinner(string winnerName)
        {
            _winnerAlertText?.SetText(_winnerAlertMessage);

            _winnerText?.Reset();
            _winnerText?.SetWinner(winnerName);
            _winnerText?.StartDisplay();

            _animator?.SetTrigger(_jackpotWonTrigger);            
        }

        private void Update()
        {
            // Called every frame while the component is enabled. This is what drives the
            // presenter's state rendering.
            RequestUpdate?.Invoke();
        }
    }
}
