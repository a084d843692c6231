/*
 * Popup view that shows a host notification page by page. SetParams picks one option from the
 * notification, fires a shown signal with the full formatted text, resets the paging state and
 * starts the open animations. The next-page button moves through the paragraphs, formatting each
 * with the notification's args. On the last page the popup closes on click, or after closeTimer
 * seconds when auto-close is set. Closing waits for both the panel and host animators to enter
 * their notify state, then runs the close callback and the base close; it closes at once if either
 * animator or its behaviour is missing.
 */
using Frame.Animation;
using Frame.Logger;
using Frame.ScreenManagement;
using System.Collections;
using Raltero.Modules.Analytics;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Modules.HostNotifications
{
    public class HostNotificationView : PopupScreenView
    {
        [SerializeField] private TextMeshProUGUI notificationTextArea;
        [SerializeField] private TextMeshProUGUI hostNameTextArea;
        [SerializeField] private Button nextPage;
        [SerializeField] private GameObject arrowImage;
        [SerializeField] private Animator hostPanelAnimator;
        [SerializeField] private Animator hostAnimator;
        [SerializeField] private GameObject touchBlocker;
        [SerializeField] private GameObject dynamicOverlay;
        /// <summary>
        /// Seconds to wait on the last page before an auto-close.
        /// </summary>
        [SerializeField] private float closeTimer = 4f;
        
        /// <summary>
        /// Hashes are computed once per instance and passed to SetTrigger.
        /// </summary>
        private readonly int Open = Animator.StringToHash("Open");
        private readonly int Close = Animator.StringToHash("Close");
        private const string CloseHostNotificationTriggerName = "Close";
        private const string OpenHostNotificationTriggerName = "Open";
        private bool _isLastPage = false;
        private int _currentPage = 0;
        private int _numberOfPages;

        private HostNotificationOption _currentOption;
        private HostNotification _popupParams;
        /// <summary>
        /// Both flags must be true before the popup closes; SetParams resets them for each
        /// notification.
        /// </summary>
        private bool _hostPanelAnimationComplete;
        private bool _hostAnimationComplete;
        private bool _autoClose;

        [Inject] SignalBus _signalBus;

        [Inject]
        private void Init()
        {
            nextPage.onClick.AddListener(NextPageClicked);
            RalteroLog.BeginUserFlow(HostNotificationsCrashAnalyticsFlow.HostNotifications);
        }

        public override void SetParams(object paramsObject)
        {
            _popupParams = (HostNotification) paramsObject;
            _currentOption = _popupParams.GetOption();
            // string.Format fills placeholders such as {0} from Args; a placeholder index beyond
            // Args throws FormatException.
            _signalBus.Fire(new HostShownSignal{Message = string.Format(_currentOption.FullText, _popupParams.Args), NotificationType = _popupParams.NotificationType, FTUEId = _popupParams.FTUEId});
            _numberOfPages = _currentOption.Paragraphs.Count;
            _currentPage = 0;
            _isLastPage = false;
            _hostPanelAnimationComplete = false;
            _hostAnimationComplete = false;
            _autoClose = _popupParams.AutoClose;
            touchBlocker.SetActive(_popupParams.BlockTouches);
            dynamicOverlay.SetActive(_popupParams.ShowDynamicOverlay);

            // A single-page notification is the last page at once, so its auto-close timer starts
            // as soon as it opens.
            if (_numberOfPages == 1)
            {
                _isLastPage = true;
                
                if (_autoClose)
                {
                    StartCoroutine(BeginTimedClose());
                }
            }
            else
            {
                arrowImage.SetActive(true);
            }

            // Page 0 is shown first; SetPageText reports the index through PageShownCallback
            // before replacing the text.
            SetPageText(string.Format(_currentOption.Paragraphs[_currentPage], _popupParams.Args));

            if (hostPanelAnimator != null)
                hostPanelAnimator.SetTrigger(Open);
            if (hostAnimator != null)
                hostAnimator.SetTrigger(Open);
            
            RalteroLog.LeaveBreadcrumbTrail();
        }

        private IEnumerator BeginTimedClose()
        {
            yield return new WaitForSeconds(closeTimer);
            StartClosePopup();
        }

        public void SetPageText(string text)
        {
            // The callback receives the zero-based index of the page about to be shown.
            _popupParams.PageShownCallback?.Invoke(_currentPage);
            notificationTextArea.text = text;
        }

        public void SetHostNameText(string text)
        {
            hostNameTextArea.text = text;
        }

        private void NextPageClicked()
        {
            if (_isLastPage)
            {
                // With auto-close on, clicks on the last page do nothing and the timer closes the
                // popup.
                if (!_autoClose)
                {
                    StartClosePopup();
                }
            }
            else
            {
                _currentPage++;
                SetPageText(string.Format(_currentOption.Paragraphs[_currentPage], _popupParams.Args));

                // Example with 3 pages: the first click shows page 1, and the second shows page 2,
                // where 2 + 1 == 3 marks the last page and hides the arrow.
                if (_currentPage + 1 == _numberOfPages)
                {
                    _isLastPage = true;
                    arrowImage.SetActive(false);
                    
                    if (_autoClose)
                    {
                        StartCoroutine(BeginTimedClose());
                    }
                }
            }
        }

        private void StartClosePopup()
        {
            if (playHideSound)
            {
                hidePopupSound?.Play();
            }

            CleanButtons();

            // The animated close needs both animators and both NotifyOnEnterState behaviours;
            // otherwise the popup closes immediately below.
            if (hostPanelAnimator != null && hostAnimator != null)
            {
                var panelAnimState = hostPanelAnimator.GetBehaviour<NotifyOnEnterState>();
                var hostAnimState = hostAnimator.GetBehaviour<NotifyOnEnterState>();

                if (panelAnimState != null && hostAnimState != null)
                {
                    // The handlers are attached before the triggers are set, so the state entry is
                    // not missed.
                    panelAnimState.StateEntered += OnPanelOutroCompleted;
                    hostPanelAnimator.SetTrigger(Close);                 

                    hostAnimState.StateEntered += OnHostOutroCompleted;
                    hostAnimator.SetTrigger(Close);                 
                    return;
                }
            }

            ClosePopup();
        }

        private void OnHostOutroCompleted(AnimatorStateInfo obj)
        {
            _hostAnimationComplete = true;
            AttemptClosePopup();
        }

        private void OnPanelOutroCompleted(AnimatorStateInfo obj)
        {
            _hostPanelAnimationComplete = true;
            AttemptClosePopup();
        }

        private void AttemptClosePopup()
        {
            // Whichever outro finishes second closes the popup.
            if (_hostPanelAnimationComplete && _hostAnimationComplete)
            {
                ClosePopup();
            }
        }

        public override void ClosePopup()
        {
            // The callback runs before the base close. When HostNotificationsService configured
            // the notification, this includes its handler that clears the showing state and fires
            // HostClosedSignal.
            _popupParams.OnCloseCallback?.Invoke();
            base.ClosePopup();
        }
    }
}
