/*
 * Shows one result row of a finished event and runs its collect flow. SetInfo must come first. It
 * fills the date, rank and reward texts, stores the amounts and the item, and replaces both caller
 * callbacks. The button only forwards to the click callback. The caller then calls
 * TriggerTokensFx, which requests one effect per positive reward kind at the button position,
 * credits the balance and counts the pending effects. Each effect's end event lowers the count,
 * and at zero the end callback receives the stored item.
 */
using System;

using Frame.Balance;

using Raltero.Modules.FX;

using TMPro;

using UnityEngine;
using UnityEngine.UI;

using Zenject;

namespace Raltero.Modules.WinnersRush
{
    public class ResultItemView : MonoBehaviour
    {
        #region Serializable fields
        [SerializeField] private TMP_Text _dateText;
        [SerializeField] private TMP_Text _placeText;
        [SerializeField] private TMP_Text _chipsText;
        [SerializeField] private TMP_Text _chipsPlusText;
        [SerializeField] private TMP_Text _medallionsText;
        [SerializeField] private Button _collectButton;
        #endregion

        #region Non Serializable fields
        private IVFXService _vfxService;
        private IBalanceModel _balanceModel;
        private long _chips;
        private int _medallions;
        /// <summary>
        /// Effects from the current collect whose end event has not arrived yet.
        /// EndCollectWhenReady raises CollectEnds when this reaches zero.
        /// </summary>
        private int _requestsPending;
        /// <summary>
        /// Identifies the current collect so handlers left from an earlier collect do nothing.
        /// </summary>
        private int _collectGeneration;
        private IResultDataModel _itemInfo;
        #endregion

        #region Events
        private event Action CollectClicked;
        private event Action<IResultDataModel> CollectEnds;
        #endregion
        
        #region Methods
        [Inject]
        private void Init(IVFXService vfxService, IBalanceModel balanceModel)
        {
            _vfxService = vfxService;
            _balanceModel = balanceModel;
        }
        
        public void SetInfo(IResultDataModel itemInfo, Action onCollectClicked, Action<IResultDataModel> onCollectEnds)
        {
            _dateText.text = itemInfo.Date.ToString("MM/dd/yy");
            _placeText.text = itemInfo.Rank.ToString();
            _chips = itemInfo.ChipReward;
            _medallions = itemInfo.MedallionReward;
            _itemInfo = itemInfo;

            // Any positive medallion reward switches the row to medallion mode, where chips appear
            // only as a prefix. Example with the current culture's grouping: chips 2500 and
            // medallions 0 show "2,500". Chips 2500 and medallions 3 show "2,500 +" and "x3".
            var chipsActive = _medallions <= 0;

            _chipsText.gameObject.SetActive(chipsActive);
            _medallionsText.gameObject.SetActive(!chipsActive);

            if (chipsActive)
            {
                _chipsText.text = _chips.ToString("N0");
            }
            else
            {
                var hasChipReward = _chips > 0;
                _chipsPlusText.gameObject.SetActive(hasChipReward);

                if (hasChipReward)
                {
                    _chipsPlusText.text = $"{_chips:N0} +";
                }

                _medallionsText.text = $"x{_medallions}";
            }

            // Assignment replaces the callbacks from any earlier SetInfo, so a reused row reports
            // only to its latest caller.
            CollectClicked = onCollectClicked;
            CollectEnds = onCollectEnds;
        }

        public void SetCollectButtonInteraction(bool active)
        {
            _collectButton.interactable = active;
        }

        public void OnCollectClick()
        {
            CollectClicked?.Invoke();
        }

        public void TriggerTokensFx()
        {
            TriggerTokensFx(_chips, _medallions);
        }

        private void TriggerTokensFx(long chipsAward, int medallionAward)
        {
            // Resetting the count and advancing the generation make handlers registered by an
            // earlier call ignore later events. If both rewards are zero, no effect is requested
            // and CollectEnds is not raised.
            _requestsPending = 0;
            _collectGeneration++;

            if (chipsAward > 0)
            {
                // The count is raised and the handler attached before RequestVFX, so an end event
                // raised during that call is still seen. Example: chips 500 and medallions 2 give
                // a count of 2, and CollectEnds fires after both end events.
                _requestsPending++;

                RegisterOnVfxEndEvent(VFXType.Tokens, EndCollectWhenReady);

                _vfxService.RequestVFX(_collectButton.transform.position, VFXType.Tokens);
                _balanceModel.AdjustBalance(chipsAward, "token");
            }

            if (medallionAward > 0)
            {
                _requestsPending++;

                RegisterOnVfxEndEvent(VFXType.Medallions, EndCollectWhenReady);

                _vfxService.RequestVFX(_collectButton.transform.position, VFXType.Medallions);
                _balanceModel.AdjustBalance(medallionAward, "medallion");
            }
        }

        private void RegisterOnVfxEndEvent(VFXType vfxType, Action callback)
        {
            // The handler matches by effect type only and stays attached to the service after it
            // fires, but it acts at most once and only for the collect that registered it.
            var generation = _collectGeneration;
            var fired = false;
            _vfxService.OnVFXEndEvent += vfxEventType =>
            {
                if (vfxType == vfxEventType && !fired && generation == _collectGeneration)
                {
                    fired = true;
                    callback?.Invoke();
                }
            };
        }

        private void EndCollectWhenReady()
        {
            _requestsPending--;

            if (_requestsPending == 0)
            {
                CollectEnds?.Invoke(_itemInfo);
            }
        }
        #endregion
    }
}
