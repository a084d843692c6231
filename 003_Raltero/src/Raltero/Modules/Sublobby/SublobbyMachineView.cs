/*
 * Shows one machine tile in the sublobby and turns its data model into visuals and clicks.
 * SetMachine applies the owned/unlocked state (lock materials, colors, hidden parts and the lock
 * overlay), shows the new sign, the level and any free medallion, and wires the lock's unlock
 * event and the button. SetActivationPanel starts a timer that checks every 0.1 s whether the tile
 * overlaps the panel horizontally. That check toggles costly children and finishes pending unlocks
 * when the tile comes into view. A clicked tile reports its model and viewport position, and an
 * unlocked one reports its SKU. The progressive jackpot display is enabled once its configuration
 * loads, retrying every five seconds on failure.
 */
using Between;
using EasingCore;
using Frame.AssetLoading;
using Frame.Logger;
using Frame.Purchases;
using Frame.ScreenManagement;
using Raltero.Common.Logger;
using Raltero.Configuration.Interfaces;
using Raltero.Configuration.Models;
using Raltero.Services.ProgressiveJackpot;
using Raltero.Module.Slot;
using Raltero.Modules.FreeMedallions;
using Raltero.Modules.Rewards;
using Raltero.Services.ExperimentalGateway;
using RenderHeads.Media.AVProVideo;
using System;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Modules.Sublobby
{
    public class SublobbyMachineView : MonoBehaviour
    {
        [SerializeField] private string _unlockState = "UnlockAnimation";
        [SerializeField] private GameObject _newSign;
        [SerializeField] private string _showAnimation = "ShowUpAnimation";
        [SerializeField] private string _idleAnimation = "IdleAnimation";
        [SerializeField] private Button _button;
        [SerializeField] private TextMeshProUGUI levelText;

        [Header("Animation")]
        [SerializeField] private Animator _machineAnimator;

        [Header("Locked components")]
        [SerializeField] private MachineLockedComponents[] lockedComponents;
        /// <summary>
        /// These objects are deactivated while the machine is locked and activated once it is
        /// unlocked.
        /// </summary>
        [SerializeField] private GameObject[] _disabledComponentsOnLock;
        [SerializeField] private SublobbyMachineLock _machineLock;

        [Header("Video")]
        [SerializeField] private DisplayUGUI videoImage;
        [SerializeField] private Color videoUnlockColor;
        [SerializeField] private Color videoLockColor;
        
        [Header("Optimization")]
        [SerializeField] private GameObject[] disableWhenOutsideScreen;

        [Header("Progressive Jackpot")]
        [SerializeField] private string jackpotName;
        [SerializeField] private ProgressiveJackpotDisplayView jackpotView;
        [SerializeField] private TMP_Text jackpotText;
        [SerializeField] private Color jackpotUnlockColor;
        [SerializeField] private Color jackpotLockColor;

        [Header("Free Medallions")]
        [SerializeField] private PickableMedallion _freeMedallion;
        [SerializeField] private string _claimErrorTitle;
        [SerializeField] private string _claimErrorMessage;

        /// <summary>
        /// Raised each time the elements are shown as unlocked, which can happen more than once for
        /// the same tile.
        /// </summary>
        public UnityEvent OnUnlockElements;

        public event Action<ISublobbyMachineDataModel, Vector2> OnMachineClicked;
        public event Action<string> OnMachineUnlocked;

        private ISublobbyMachineDataModel _model;
        private RectTransform _activationPanel;
        private RectTransform _localTransform;
        /// <summary>
        /// Subscription for the periodic visibility check, disposed in OnDestroy.
        /// </summary>
        private IDisposable _updater;
        private const float _updateFrequency = 0.1f;
        /// <summary>
        /// Starts true, so the first check that finds the tile off screen disables the listed
        /// objects.
        /// </summary>
        private bool _visible = true;

        private IDisposable _jackpotReconnect;
        private const float _jackpotRecconectTime = 5.0f;

        private IScreenModel _screenModel;
        private IProgressiveJackpotService _jackpotService;
        private IFreeMedallionsService _freeMedallionsService;
        private IScreenManager _screenManager;
        private IPopupService _popupService;
        private ISublobbyAnalyticsService _sublobbyAnalyticsService;

        [Inject]
        private void Initialize(
            IScreenModel screenModel,
            IProgressiveJackpotService jackpotService,
            IFreeMedallionsService freeMedallionsService,
            IScreenManager screenManager,
            IPopupService popupService,
            ISublobbyAnalyticsService sublobbyAnalyticsService)
        {
            this._screenModel = screenModel;
            this._jackpotService = jackpotService;
            this._freeMedallionsService = freeMedallionsService;
            this._screenManager = screenManager;
            this._popupService = popupService;
            this._sublobbyAnalyticsService = sublobbyAnalyticsService;
        }
        
        void Awake()
        {
            this._localTransform = this.GetComponent<RectTransform>();
            if (jackpotView != null)
            {
                // The jackpot display stays disabled until ConnectToJackpot's success callback
                // enables it.
                this.jackpotView.enabled = false;
            }

            this.ConnectToJackpot();

            if (this._freeMedallion != null)
            {
                this._freeMedallion.gameObject.SetActive(false);
            }
        }

        protected void Start()
        {
            if (this._machineAnimator != null)
            {
                this._machineAnimator.Play(this._showAnimation);
            }
        }

        private void ConnectToJackpot()
        {
            if (!string.IsNullOrWhiteSpace(this.jackpotName) && this._jackpotService.IsActive)
            {
                this._jackpotService.GetJackpotConfiguration(this.jackpotName,
                    () =>
                    {
                        if (this.jackpotView != null)
                        {
                            this.jackpotView.enabled = true;
                        }
                    },
                    () =>
                    {
                        // On failure, a one-shot timer retries after _jackpotRecconectTime (5 s).
                        // The subscription disposes itself before reconnecting, and OnDestroy
                        // disposes any pending timer so no retry runs on a destroyed view.
                        this._jackpotReconnect = Observable.Timer(TimeSpan.FromSeconds(_jackpotRecconectTime))
                            .Subscribe(x =>
                            {
                                this._jackpotReconnect.Dispose();
                                this.ConnectToJackpot();
                            });
                    });
            }
        }

        private void OnDestroy()
        {
            this._updater?.Dispose();
            this._jackpotReconnect?.Dispose();

            // The lock event and button listener are hooked up in SetMachine, so this cleanup is
            // tied to a model having been set.
            if (this._model != null)
            {
                if (!string.IsNullOrWhiteSpace(this.jackpotName) && this._jackpotService.IsActive)
                {
                    this._jackpotService.ReleaseJackpotData(this.jackpotName);
                }

                this._machineLock.UnlockAnimationStartEvent -= Unlock;
                this._button.onClick.RemoveAllListeners();
            }
        }

        /// <summary>
        /// Called by the periodic timer started in SetActivationPanel and by
        /// SublobbyView.ScrollChanged.
        /// </summary>
        public void UpdateVisibility()
        {
            if(this._activationPanel == null)
                return;

            if(this._localTransform == null)
            {
                this._localTransform = this.GetComponent<RectTransform>();
            }
            // GetWorldCorners fills the corners as bottom-left, top-left, top-right, bottom-right.
            // Index 0 therefore gives the left edge and index 3 the right edge.
            var panelCorners = new Vector3[4];
            _activationPanel.GetWorldCorners(panelCorners);
            var machineCorners = new Vector3[4];
            _localTransform.GetWorldCorners(machineCorners);

            var leftUp = panelCorners[0];
            var rightDown = panelCorners[3];

            var left = machineCorners[0];
            var right = machineCorners[3];

            // The tile counts as visible when either of its side edges lies strictly inside the
            // panel's horizontal span. For example, with a panel from x 0 to 1000, a tile from 900
            // to 1325 is visible by its left edge. A tile from -100 to 1100 has neither edge
            // inside and counts as hidden.
            var visible = left.x > leftUp.x && left.x < rightDown.x
                          || right.x > leftUp.x && right.x < rightDown.x;

            // The lock state is refreshed only on the change from hidden to shown, before
            // SetVisible records the new state.
            if(visible != this._visible && visible)
                this.UpdateLockVisibility();

            SetVisible(visible);
        }

        private void SetVisible(bool visible)
        {
            if (visible == _visible)
                return;

            _visible = visible;

            foreach (GameObject go in disableWhenOutsideScreen)
            {
                go.SetActive(visible);
            }
        }

        private void ProcessMachineUnlock()
        {
            // Owned and unlocked shows unlocked visuals and disables the lock. Owned but not yet
            // unlocked keeps locked visuals and sets the lock's unlock bool. Not owned keeps
            // locked visuals and leaves the lock as it is.
            var unlock = this._model.Owned && this._model.Unlocked;
            this.UnlockElements(unlock);

            if (unlock)
            {
                _machineLock.Disable();
            }
            else if (!this._model.Unlocked && this._model.Owned)
            {
                this._machineLock.Unlock();
            }
        }

        private void UnlockElements(bool unlock)
        {
            this.SetLockMaterials(unlock);
            this.ShowDisabledElements(unlock);
            if (unlock)
            {
                this.OnUnlockElements?.Invoke();
            }
        }

        private void SetLockMaterials(bool unlocked)
        {
            foreach (MachineLockedComponents component in lockedComponents)
            {
                if (component != null)
                {
                    foreach (Image image in component.components)
                    {
                        if (image == null)
                            continue;

                        if (!unlocked)
                        {
                            // A null material makes the Image fall back to its default material.
                            image.material = component.lockMaterial;
                        }
                        else
                        {
                            image.material = null;
                        }
                    }
                }
            }

            if (this.videoImage != null)
            {
                if (unlocked)
                {
                    this.videoImage.color = this.videoUnlockColor;
                }
                else
                {
                    this.videoImage.color = this.videoLockColor;
                }
            }

            if (this.jackpotText != null)
            {
                this.jackpotText.color = unlocked ? this.jackpotUnlockColor : this.jackpotLockColor;
            }
        }

        private void ShowDisabledElements(bool unlocked)
        {
            foreach (GameObject component in _disabledComponentsOnLock)
            {
                component.SetActive(unlocked);
            }
        }

        /// <summary>
        /// Handler for the lock's UnlockAnimationStartEvent. EnableButton still adds the click
        /// handler only if the model is owned.
        /// </summary>
        private void Unlock()
        {
            this._machineAnimator.Play(this._unlockState);
            this.UnlockElements(true);
            this.OnMachineUnlocked?.Invoke(this._model.Product.Sku);
            this.EnableButton(true);
        }

        public void SetMachine(ISublobbyMachineDataModel model)
        {
            this._model = model;

            // A null model is still stored, which turns EnableButton and UpdateLockVisibility into
            // no-ops.
            if (model == null)
                return;

            this.ProcessMachineUnlock();
            this._newSign.SetActive(this._model.Product.IsNew);
            this.levelText.text = this._model.UnlockLevel.ToString();
            this._machineLock.UnlockAnimationStartEvent += Unlock;
            this.EnableButton(true);

            // Setup Free Medallion
            if (this._freeMedallionsService.HasFreeMedallion(this._model.Product.GameId))
            {
                // Requires _freeMedallion to be assigned whenever the service reports a medallion
                // for this game. Awake tolerates it being missing, but this line does not.
                this._freeMedallion.OnMedallionPicked = this.ClaimMedallion;
                this._freeMedallion.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Shows a spinner and asks the service to consume the medallion. The success callback is
        /// empty. On failure, the callback hides the spinner, logs the title, shows the error
        /// dialog and hides the medallion.
        /// </summary>
        private void ClaimMedallion()
        {
            this._screenManager.ShowSpinner(null, null);
            this._freeMedallionsService.ConsumeMedallion(this._model.Product.GameId, (amount, total) =>
            {
            },
            () =>
            {
                this._screenManager.HideSpinner();
                Raltero.Common.Logger.RalteroLog.LogError(this._claimErrorTitle);
                this._popupService.ShowMessageDialog(this._claimErrorTitle, this._claimErrorMessage, "OK");
                this._freeMedallion.gameObject.SetActive(false);
            });
        }

        public void SetActivationPanel(RectTransform activationPanel)
        {
            this._activationPanel = activationPanel;
            this.UpdateVisibility();

            // After the immediate check above, visibility is rechecked every _updateFrequency (0.1
            // s) until OnDestroy disposes the interval.
            this._updater = Observable.Interval(TimeSpan.FromSeconds(_updateFrequency))
                .Subscribe(x => { UpdateVisibility(); });
        }
        
        public void EnableButton(bool value)
        {
            if (this._model == null)
                return;

            // Listeners are cleared first, so repeated calls never stack handlers. Only an owned
            // machine gets a click handler, so EnableButton(true) on an unowned one leaves it
            // unclickable.
            this._button.onClick.RemoveAllListeners();

            if (value && this._model.Owned)
            {
                this._button.onClick.AddListener(OnButtonClicked);
            }
        }

        private void OnButtonClicked()
        {
            // Clicks are ignored unless animator layer 0 is currently in the _idleAnimation state.
            if (!_machineAnimator.GetCurrentAnimatorStateInfo(0).IsName(_idleAnimation))
            {
                // machine is not ready for click
                return;
            }

            // This is the tile's position in the render camera's viewport coordinates. The
            // presenter uses its x as the horizontal target when closing the iris.
            var mousePosition = this._screenModel.RenderCamera.WorldToViewportPoint(this.transform.position);
            OnMachineClicked?.Invoke(this._model, mousePosition);
        }

        /// <summary>
        /// Runs when the tile scrolls into view. Unlike ProcessMachineUnlock, it treats any owned
        /// machine as unlocked. For an owned machine not yet marked unlocked, it sets Unlocked on
        /// the model, reports the SKU and enables the button. Later calls find Unlocked already set
        /// and do not report again.
        /// </summary>
        private void UpdateLockVisibility()
        {
            if (this._model == null)
            {
                return;
            }

            this.UnlockElements(this._model.Owned);
            if (this._model.Owned)
            {
                this._machineLock.Disable();
            }

            if (this._model.Owned && !this._model.Unlocked)
            {
                this._model.Unlocked = true;
                this.OnMachineUnlocked?.Invoke(this._model.Product.Sku);
                this.EnableButton(true);
            }
        }

        /// <summary>
        /// Serializable so that each entry appears in the Inspector as a material plus its images.
        /// </summary>
        [Serializable]
        public class MachineLockedComponents
        {
            public Material lockMaterial;
            public Image[] components;
        }
    }
}
