/*
 * Runs the daily bonus popup's wheel animation and claim flow and reports back to its presenter
 * through two events. After injection it collects the day items and registers with the presenter
 * in Start. The presenter calls SetBonus, which lights the wheel and, one second later, starts a
 * 4.5-second spin toward the angle DailyBonusDB gives for the base bonus. At five seconds the
 * claim is locked unless the player already claimed. A quick claim spins the wheel to the same
 * angle in one second. When a spin completes, the current day is highlighted, the awarded amount
 * replaces the base amount, BonusShown is raised, applause plays and the popup closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Frame.ScreenManagement;
using Raltero.Modules.Analytics;
using Raltero.Modules.FX;
using TMPro;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using Zenject;
using Random = UnityEngine.Random;

namespace Raltero.Modules.DailyBonus
{
    /// <summary>
    /// Groups every label that shows one streak day's multiplier, so a single value can be written
    /// to several texts.
    /// </summary>
    [System.Serializable]
    public class StreakText
    {
        public TextMeshProUGUI[] Texts;
    }
    
    public class DailyBonusView : PopupScreenView
    {
        [Header("Sounds")]
        [SerializeField] private AudioSource appearWheel;
        [SerializeField] private AudioSource startSpin;
        [SerializeField] private AudioSource spin;
        [SerializeField] private AudioSource stopSpin;
        [SerializeField] private AudioSource audienceApplause1;
        [SerializeField] private AudioSource audienceApplause2;
        
        
        [Header("Objects")]
        [SerializeField] private GameObject _itemsContainer;
        [SerializeField] private TMP_Text _bonusTextField;
		[SerializeField] private GameObject _feedback;
		[SerializeField] private GameObject _Day5Normal;
        [SerializeField] private GameObject _Day5Millionaire;
        [SerializeField] private PlayableDirector _lights;
        [SerializeField] private GameObject wheel;
        [SerializeField] private Transform wheelCenter;
        [SerializeField] private StreakText[] _streakTexts;
        [SerializeField] private string automaticMedallionPrefab;
        [SerializeField] private Transform medallionSpawnPosition;
        
        public DailyBonusDB DailyBonusDB;

        public string AutomaticMedallionPrefab => automaticMedallionPrefab;
        public Transform MedallionSpawnPosition => medallionSpawnPosition;

        private Presenter<DailyBonusView> _presenter;
        private IVFXService _vfxService;
        /// <summary>
        /// _initialBonus picks the wheel angle and is shown first; _finalBonus replaces it once the
        /// spin has stopped.
        /// </summary>
        private int _initialBonus;
        private int _finalBonus;
        private int _streak;
        /// <summary>
        /// _bonusShown and _claimed make ShowBonus and Claim run at most once; _spinning lets only
        /// the first spin completion show the bonus.
        /// </summary>
        private bool _bonusShown;
        private bool _claimed;
        private bool _spinning;
        private List<GameObject> _dailyBonusItems;
        
        public event Action QuickClaimClicked;
        public event Action BonusShown;

        private static readonly int ShowQuickTrigger = Animator.StringToHash("showQuick");
        private static readonly int HideBotTrigger = Animator.StringToHash("hideBot");
        private static readonly int HideQuickTrigger = Animator.StringToHash("hideQuick");
        private static readonly int HideTopTrigger = Animator.StringToHash("hideTop");

        [Inject]
        private void Init(Presenter<DailyBonusView> presenter, IVFXService balanceFxService)
        {
            _vfxService = balanceFxService;
            _presenter = presenter;
            _dailyBonusItems = new List<GameObject>();
            // Every direct child of the items container becomes a day item, in child order, so
            // child i stands for streak day i + 1.
            foreach (Transform t in _itemsContainer.transform)
            {
                _dailyBonusItems.Add(t.gameObject);
            }
        }
        
        private void Start()
        {
            // Registering in Start, after injection, lets the presenter fill the view and start
            // the wheel right away.
            _presenter.RegisterView(this);
        }
        
        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Disposing the presenter here ends its crash-analytics flow when the popup is
            // destroyed.
            _presenter.Dispose();
        }

        private void PlayAppearWheel()
        {
            appearWheel.Play();
        }

        private void PlayStartSpin()
        {
            startSpin.Play();
        }

        private void PlaySpin()
        {
            spin.Play();
        }

        private void PlayStopSpin()
        {
            stopSpin.Play();
        }

        /// <summary>
        /// Any number other than 2 plays the first applause.
        /// </summary>
        private void PlayAudienceApplause(int audienceNunmber)
        {
            switch (audienceNunmber)
            {
                case 1:
                    audienceApplause1.Play();
                    break;
                case 2:
                    audienceApplause2.Play();
                    break;
                default:
                    audienceApplause1.Play();
                    break;
            }
        }

        public void SetLastDay(bool millionaireActive)
        {
            _Day5Normal.SetActive(!millionaireActive);
            _Day5Millionaire.SetActive(millionaireActive);
        }

        /// <summary>
        /// Writes each multiplier to the matching label group, e.g. 2 becomes "x2"; multipliers
        /// beyond the groups, null groups and groups without texts are skipped.
        /// </summary>
        public void UpdateStreakValues(List<double> multipliers)
        {
            for (var i = 0; i < multipliers.Count; i++)
            {
                if (i < _streakTexts.Length && _streakTexts[i] != null && _streakTexts[i].Texts != null)
                {
                    foreach (var text in _streakTexts[i].Texts)
                    {
                        text.text = $"x{multipliers[i]}";
                    }
                }
            }
        }

        public void TriggerTokensFx()
        {
            _vfxService.RequestVFX(_bonusTextField.transform.position, VFXType.Tokens);
        }
        
        public void TriggerMedallionsFx()
        {
            _vfxService.RequestVFX(_bonusTextField.transform.position, VFXType.Medallions);
        }

        /// <summary>
        /// Schedules two steps: at 1 s the wheel starts its 4.5 s spin, and at 5 s Claim(false)
        /// locks claiming without a quick spin if the player has not claimed yet.
        /// </summary>
        public void SetBonus(int bonusWon, int awardedBonus, int streak)
        {
            _initialBonus = bonusWon;
            _finalBonus = awardedBonus;
            _streak = streak;
            _bonusTextField.text = bonusWon.ToString();
            LightsOn();
            PlayAppearWheel();
            StartCoroutine(WaitBeforeSeconds(1, SpinWheel));
            StartCoroutine(WaitBeforeSeconds(5, () => Claim(false)));
        }

        private void HideBot()
        {
            // Hiding the bottom also fires the hide-quick trigger, so the quick button is hidden
            // on close even if no claim hid it.
            Animator.SetTrigger(HideBotTrigger);
            HideQuickButton();
        }

        private void HideQuickButton()
        {
            Animator.SetTrigger(HideQuickTrigger);
        }

        private void ClosePopup()
        {
            _feedback.SetActive(false);
            Animator.SetTrigger(HideTopTrigger);
            HideBot();
            // The base close starts one second later so the hide animations have time to play.
            StartCoroutine(WaitBeforeSeconds(1, StartClosePopup));
        }

        private void ShowBonus()
        {
            if (_bonusShown)
            {
                return;
            }

            _bonusShown = true;
            _feedback.SetActive(true);

            SelectCurrentDay();
            StartCoroutine(WaitBeforeSeconds(1, ShowFinalBonus));
        }

        private void SelectCurrentDay()
        {
            // The streak is 1-based, e.g. streak 3 shows item index 2; a streak of 0 still shows
            // the first item.
            _dailyBonusItems[Mathf.Max(0, _streak - 1)].SetActive(true);
        }
        
        private void ShowFinalBonus()
        {
            _bonusTextField.text = _finalBonus.ToString();

            // The feedback animator is looked up on each call; BonusShown then lets the presenter
            // credit the amount shown here.
            _feedback.GetComponent<Animator>().SetTrigger("awardedBonus");
            BonusShown?.Invoke();
            // Applause 1 or 2 is chosen with roughly equal odds.
            PlayAudienceApplause(Random.Range(0f, 1f) > 0.5f ? 1 : 2);
            StartCoroutine(WaitBeforeSeconds(2, ClosePopup));
        }

        /// <summary>
        /// Called with no argument for a quick claim and with false by the five-second timer. The
        /// first call disables the close button and hides the quick button. Only a quick claim
        /// raises QuickClaimClicked and re-spins the wheel.
        /// </summary>
        public void Claim(bool quick = true)
        {
            if (_claimed)
            {
                return;
            }

            _claimed = true;
            CloseButton.interactable = false;
            HideQuickButton();
            if (quick)
            {
                QuickClaimClicked?.Invoke();
                QuickSpin();                
            }
        }
        
        /// <summary>
        /// Waits whole seconds in scaled time, then runs the action on this view.
        /// </summary>
        private IEnumerator WaitBeforeSeconds (int seconds, Action nextAction) {
            yield return new WaitForSeconds (seconds);
            nextAction.Invoke();
        }

        private void LightsOn()
        {
            _lights.Play();
        }
        
        private void SpinWheel()
        {
            // The main spin lasts 4.5 s with no delay and shows the quick-claim button as it
            // starts.
            var spintime = 4.5f;
            var delay = 0f;
            var angleToRotate = DailyBonusDB.GetBonusAngle(_initialBonus);
            _spinning = true;
            DoSpin(spintime, delay, angleToRotate);
            PlayStartSpin();
            PlaySpin();
            Animator.SetTrigger(ShowQuickTrigger);
        }

        /// <summary>
        /// Turns from the current z to the same target angle plus one full turn, e.g. a target of
        /// 90 with the wheel at 30 gives 60 + 360 = 420 degrees, which DoSpin then converts.
        /// </summary>
        private void QuickSpin()
        {
            var spintime = 1f;
            var delay = 0f;
            var newAngleToRotate = DailyBonusDB.GetBonusAngle(_initialBonus);
            var currentZ = wheel.gameObject.transform.localEulerAngles.z;
            var angleToRotate = newAngleToRotate - currentZ;
            angleToRotate += 360f;
            DoSpin(spintime, delay, angleToRotate);
        }
        
        private void DoSpin(float spinTime, float delay, float angleToRotate)
        {
            // RotateBy takes turns, not degrees, so the angle is divided by 360 and 2 is
            // subtracted, adding two extra turns in the negative direction: 420 degrees becomes
            // 1.1667 - 2 = -0.8333 turns. FinishSpin runs on this object when the rotation ends.
            iTween.RotateBy(wheel, iTween.Hash(
                "z",angleToRotate / 360.0f - 2f,
                "islocal", true, 
                "easetype", iTween.EaseType.easeOutQuart,
                "time", spinTime,
                "delay", delay,
                "oncomplete", "FinishSpin",
                "oncompletetarget", gameObject));
            // The wheel center grows to 1.08 over the first half of the spin, and
            // FinishWheelCenter receives the spin time so it can shrink the center back over the
            // second half.
            iTween.ScaleTo(wheelCenter.gameObject, iTween.Hash(
                "scale", Vector3.one * 1.08f,
                "islocal", true, 
                "easetype", iTween.EaseType.easeOutQuart,
                "time", spinTime / 2f,
                "delay", delay,
                "oncomplete", "FinishWheelCenter",
                "oncompletetarget", gameObject,
                "oncompleteparams", spinTime));
        }

        private void FinishWheelCenter(object spintime)
        {
            iTween.ScaleTo(wheelCenter.gameObject, iTween.Hash(
                "scale", Vector3.one,
                "islocal", true, 
                "easetype", iTween.EaseType.easeOutQuart,
                "time", (float) spintime / 2f));
        }

        private void FinishSpin()
        {
            // Only the first completion after SpinWheel set _spinning shows the bonus; any later
            // completion does nothing.
            if (_spinning)
            {
                _spinning = false;
                PlayStopSpin();
                ShowBonus();
            }
        }
    }
}
