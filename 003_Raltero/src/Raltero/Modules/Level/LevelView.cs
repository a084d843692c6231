/*
 * Shows the player's level and in-level progress bar, animating the bar from the old value to a
 * new one and counting levels up as it passes each boundary. SetExperience snaps the display on
 * its first call and otherwise starts UpdateXP. UpdateXP plays a VFX listener, may wait, and then
 * sets a new target. Update moves the current value along an AnimationCurve toward that target and
 * settles it back to a fraction when done. A level is counted only after NotifyLevelUP has armed
 * it.
 */
using System;
using System.Collections;
using Raltero.Modules.FX;
using Raltero.Modules.QPV;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Modules.Level
{
    public class LevelView : MonoBehaviour
    {
        [Serializable]
        public class LevelUpEvent : UnityEngine.Events.UnityEvent<int> {}

        [SerializeField] private TMP_Text _levelText;
        [SerializeField] private Slider _expBar;
        [SerializeField] private TextMeshProUGUI _expNumber;
        [SerializeField] private AnimationCurve xpAnimationCurve;
        [SerializeField] private AbstractVFXServiceListener fxListener;

        public string ProgressionId = "global-fdp";
        public string MaxReachedText = "MAX";
        [SerializeField] private string _expNumberFormat = "{0}%";
        [SerializeField] private float _defaultFXDuration = 1f;
        [SerializeField] private float xpAnimationTimePerLevel = 5;
        /// <summary>
        /// Invoked with the new level each time the animation counts a level up.
        /// </summary>
        [SerializeField] private LevelUpEvent OnLevelUp;

        private Presenter<LevelView> _presenter;
        /// <summary>
        /// _oldXP, _currentXP and _targetXP share one scale: whole levels gained since _oldLevel
        /// plus fractional progress. For example, 2.3 means two levels up and 30% into the next
        /// level.
        /// </summary>
        private float _targetXP;
        private float _oldXP;
        private float _currentXP;
        private bool _xpIsInit;
        private int _oldLevel, _targetLevel, _currentLevel;
        private bool _targetIsMaxLevel;
        private float _curveLength;
        private float _animationTime;
        private bool _isLevelingUp;

        [Inject]
        private void Init(Presenter<LevelView> presenter)
        {
            presenter.RegisterView(this);
            _presenter = presenter;
        }

        private void Start()
        {
            // Time of the curve's last key, used to map animation time onto the curve's full span;
            // the curve needs at least one key.
            _curveLength = xpAnimationCurve[xpAnimationCurve.length - 1].time;
        }

        private void Update()
        {
            if (!_oldXP.Equals(_targetXP))
            {
                // Total duration grows with the distance: from 0.6 to 2.3 at 5 seconds per level
                // gives 8.5 seconds.
                float time = (_targetXP - _oldXP) * xpAnimationTimePerLevel;
                _animationTime = Mathf.Clamp(_animationTime + Time.deltaTime, 0, time);
                // Clamp01 keeps curve overshoot from pushing the value outside the range between
                // old and target.
                _currentXP = _oldXP + (_targetXP - _oldXP) *
                    Mathf.Clamp01(xpAnimationCurve.Evaluate(_animationTime * _curveLength / time));
                // Once the whole part of _currentXP exceeds the levels already counted, one more
                // level is counted, but only if NotifyLevelUP armed it; each arming allows one
                // increment. In the 0.6 to 2.3 example, passing 1.0 counts the first level. An
                // _oldXP of exactly zero also lets an armed level-up count at once.
                if (Mathf.Floor(_currentXP) > _currentLevel - _oldLevel || _oldXP == 0)
                {
                    if (_isLevelingUp)
                    {
                        _isLevelingUp = false;
                        _currentLevel++;
                        OnLevelUp?.Invoke(_currentLevel);
                        UpdateLevelText();
                    }
                }

                // Clamping makes the animation time reach the duration exactly, so this equality
                // ends the animation. At that point 2.3 becomes 0.3, the level snaps to the
                // target, and the old values are reset for the next animation.
                if (_animationTime.Equals(time))
                {
                    _targetXP %= 1;
                    _currentXP = _targetXP;
                    _oldXP = _targetXP;
                    _currentLevel = _targetLevel;
                    _oldLevel = _currentLevel;
                    UpdateLevelText();
                    UpdateXPMeters(true);
                }
                else
                {
                    UpdateXPMeters(false);
                }
            }
        }

        private void UpdateLevelText()
        {
            _levelText.text = _currentLevel.ToString();
        }

        private void UpdateXPMeters(bool endingUpdate)
        {
            // At max level the bar is full and shows MaxReachedText, either once the counted level
            // reaches the target or on the final update.
            if (_targetIsMaxLevel && (_targetLevel == _currentLevel || endingUpdate))
            {
                _expBar.value = 1f;
                _expNumber.text = MaxReachedText;
            }
            else
            {
                // Only the fractional part fills the bar.
                _expBar.value = _currentXP % 1;
                // The percent gets one decimal unless it is whole: 0.45 gives 45 and 0.453 gives
                // 45.3. While animating, the decimal is dropped only once the value has reached
                // the target.
                string expNumberFormat = "##0.0";
                if (endingUpdate)
                {
                    if (Mathf.Round(_currentXP * 1000) % 10 == 0)
                    {
                        expNumberFormat = "##0";
                    }
                }
                else
                {
                    if (Mathf.Round(_currentXP * 1000) % 10 == 0 &&
                        Mathf.Round(_currentXP * 1000) == Mathf.Round(_targetXP * 1000))
                    {
                        expNumberFormat = "##0";
                    }
                }

                // _expNumberFormat wraps the formatted percent, giving for example "45%" with the
                // default "{0}%".
                _expNumber.text = string.Format(_expNumberFormat, ((_currentXP % 1) * 100).ToString(expNumberFormat));
            }
        }

        /// <summary>
        /// The first call after creation or ResetView sets every value directly with no animation;
        /// later calls animate from the current state.
        /// </summary>
        public void SetExperience(int level, float exp, bool isMaxLevel)
        {
            _targetIsMaxLevel = isMaxLevel;
            if (!_xpIsInit)
            {
                _oldXP = exp;
                _targetXP = exp;
                _currentXP = exp;
                _currentLevel = level;
                _targetLevel = level;
                _oldLevel = level;
                _xpIsInit = true;
                UpdateLevelText();
                UpdateXPMeters(true);
            }
            else
            {
                StartCoroutine(UpdateXP(level, exp));
            }
        }

        /// <summary>
        /// Clears the state so the next SetExperience snaps instead of animating; the displayed
        /// texts are not changed here.
        /// </summary>
        public void ResetView()
        {
            _xpIsInit = false;
            _targetXP = 0;
            _oldXP = 0;
            _currentXP = 0;
            _xpIsInit = false;
            _oldLevel = 0;
            _targetLevel = 0;
            _currentLevel = 0;
            _animationTime = 0;
            _isLevelingUp = false;
        }

        IEnumerator UpdateXP(int level, float xp)
        {
            _animationTime = 0;
            _oldLevel = _currentLevel;
            _targetLevel = level;
            // Drops whole levels from the current value so the new animation starts inside the
            // current level.
            _currentXP %= 1;
            _oldXP = _currentXP;

            // Adds the levels gained to the new in-level value: going from level 5 to level 7 with
            // xp 0.3 gives 2.3.
            float aux = xp + (_targetLevel - _oldLevel);

            float fxDuration;

            if (_targetIsMaxLevel)
            {
                fxDuration = _defaultFXDuration;
            }
            else
            {
                // At max level the VFX runs for a fixed default duration. Otherwise it matches the
                // bar animation length, computed the same way as in Update.
                fxDuration = (aux - _oldXP) * xpAnimationTimePerLevel;
            }

            // A fresh play waits one particle lifetime before the bar starts moving. An effect
            // that is already playing only receives the new duration, and the bar starts at once.
            if (!fxListener.IsPlaying)
            {
                fxListener?.Play(fxDuration);
                yield return new WaitForSeconds(fxListener.ParticleLife);
            }
            else
            {
                fxListener?.SetFXDuration(fxDuration);
            }

            // Setting the target last is what starts Update's animation.
            _targetXP = aux;
        }

        /// <summary>
        /// Toggles only the children, so this component keeps running its Update.
        /// </summary>
        public void SetViewActive(bool value)
        {
            foreach (Transform child in transform)
            {
                child.gameObject.SetActive(value);
            }
        }

        /// <summary>
        /// Arms a single level increment for the running animation.
        /// </summary>
        public void NotifyLevelUP()
        {
            _isLevelingUp = true;
        }

        private void OnDestroy()
        {
            _presenter.Dispose();
        }
    }
}
