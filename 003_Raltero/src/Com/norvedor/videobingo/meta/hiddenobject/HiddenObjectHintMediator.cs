/*
 * Runs the hint button, its cooldown, the timed highlight of one remaining object and the
 * missed-click hint. Opening the minigame restores a saved cooldown or shows the button. Pressing
 * the button starts ShowHint, and the missed-click signal starts ShowMissedClickHint; both run
 * under one manager name. Cooldowns run under a separate name, so ResetLevel can stop them alone.
 * A hidden-object click sets _interruptHint, which ends both the highlight and the missed-click
 * hint early.
 */
using System;
using System.Collections;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class HiddenObjectHintMediator : VBSceneMediator
    {
        private HiddenObjectHintView _view;
        /// <summary>
        /// Shared by ShowHint and ShowMissedClickHint. Any hidden-object click sets it, and it is
        /// cleared when either coroutine finishes or a hint is requested.
        /// </summary>
        private bool _interruptHint;
        /// <summary>
        /// Stops a second missed-click hint from starting while one is still running.
        /// </summary>
        private bool _isShowingMissedClickHint;

        private const string HINT_COROUTINE_NAME = "com.norvedor.videobingo.meta.hiddenobject.hintcoroutine";
        private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.meta.HiddenObjectHintMediator";

        [Inject]
        public new HiddenObjectHintView view
        {
            get { return _view; }
            set
            {
                _view = value;
                base.view = _view;
            }
        }

        [Inject]
        public MetaHiddenObjectModel model { get; set; }

        [Inject]
        public ShowMissedClickHintSignal showMissedClickHintSignal { get; set; }

        [Inject]
        public OnHiddenObjectClick onHiddenObjectClickSignal { get; set; }

        [Inject]
        public OpenProgressionMiniGame openMinigame { get; set; }

        [Inject]
        public LevelCompleteSignal levelCompleteSignal { get; set; }

        [Inject]
        public ResetHiddenObjectLevel resetHiddenObjectLevel { get; set; }

        public override void OnInit()
        {
            base.OnInit();
            view.InitView();
            openMinigame.AddListener(OnOpenMinigame);
            showMissedClickHintSignal.AddListener(OnShowMissedClickHintSignal);
            onHiddenObjectClickSignal.AddListener(OnHiddenObjectClickSignal);
            view.hintButton.onClick.AddListener(OnHintButtonPressed);
            levelCompleteSignal.AddListener(OnLevelComplete);
            resetHiddenObjectLevel.AddListener(ResetLevel);
        }

        public override void Cleanup()
        {
            try
            {
                CoroutineManager.RemoveManager(HINT_COROUTINE_NAME);
                CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
                openMinigame.RemoveListener(OnOpenMinigame);
                showMissedClickHintSignal.RemoveListener(OnShowMissedClickHintSignal);
                onHiddenObjectClickSignal.RemoveListener(OnHiddenObjectClickSignal);
                view.hintButton.onClick.RemoveListener(OnHintButtonPressed);
                levelCompleteSignal.RemoveListener(OnLevelComplete);
                resetHiddenObjectLevel.RemoveListener(ResetLevel);
                base.Cleanup();
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[HiddenObjectHintMediator]: Cleanup: Error", e));
            }
        }

        #region Hint methods

        private void OnOpenMinigame()
        {
            model.isHintAvailable = true;

            // A saved cooldown is resumed only when save data exists for the current level and
            // holds a positive time; otherwise the button is shown with no cooldown.
            if (model.resultVO.metaGameWins.saveData != null && model.resultVO.metaGameWins.saveData.levelId == model.currentLevel)
            {
                // Load saved hint cooldown if there is one
                if (model.resultVO.metaGameWins.saveData.currentCoolDownTime > 0)
                {
                    model.currentHintCooldownTime = model.resultVO.metaGameWins.saveData.currentCoolDownTime;

                    if (model.currentHintCooldownTime > 0)
                    {
                        view.ShowHintButton(false);
                        CoroutineManager.StartCoroutine(HINT_COROUTINE_NAME, BeginHintCooldown(model.currentHintCooldownTime));
                        return;
                    }
                }
            }

            model.currentHintCooldownTime = 0;
            view.ShowHintButton(true);
        }

        private void OnShowMissedClickHintSignal()
        {
            CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, ShowMissedClickHint());
        }

        private void OnHiddenObjectClickSignal(int id)
        {
            _interruptHint = true;
        }

        /// <summary>
        /// Counts down one second per step, updating the model and the label each time. For 90
        /// seconds the label goes from "in 1:30" down to "in 0:01"; a start of 2.5 passes through
        /// 2.5, 1.5 and 0.5 before ending. isHintAvailable is false for the whole countdown.
        /// </summary>
        private IEnumerator BeginHintCooldown(float cooldownInSeconds)
        {
            model.isHintAvailable = false;

            while (cooldownInSeconds > 0)
            {
                model.currentHintCooldownTime = cooldownInSeconds;
                view.SetHintCooldownLabel(cooldownInSeconds);
                yield return new WaitForSeconds(1);
                cooldownInSeconds -= 1;
            }

            model.currentHintCooldownTime = 0;

            model.isHintAvailable = true;

            view.ShowHintButton(true);
        }

        private void OnHintButtonPressed()
        {
            // Clearing the flag first keeps a hidden-object click made before the press from
            // cutting the new hint short.
            _interruptHint = false;
            CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, ShowHint());
        }

        private IEnumerator ShowHint()
        {
            // Start our hint cooldown
            if (model.hintCooldownDuration > 0)
            {
                // The cooldown starts as soon as the button is pressed, before the check for
                // objects, so a press with no active objects still starts it. A duration of 0 or
                // less leaves the button available.
                CoroutineManager.StartCoroutine(HINT_COROUTINE_NAME, BeginHintCooldown(model.hintCooldownDuration));
                view.ShowHintButton(false);
            }

            if (model.activeObjectsInLevel.Count == 0)
            {
                yield break;
            }

            // Random.Range with int arguments excludes the upper bound, so any index from 0 to
            // Count-1 can be picked.
            GameObject randomActiveObject = model.activeObjectsInLevel[UnityEngine.Random.Range(0, model.activeObjectsInLevel.Count)];

            var originalParentTransform = randomActiveObject.transform.parent;

            // The chosen object moves under the hint overlay, and the highlight becomes the
            // object's first child, centred at unit scale. Afterwards the object gets its original
            // parent back and the highlight goes to the overlay's parent.
            randomActiveObject.transform.parent = view.hintOverlay.transform;

            view.hintHighlight.transform.parent = randomActiveObject.transform;
            view.hintHighlight.transform.SetAsFirstSibling();
            view.hintHighlight.transform.localPosition = Vector3.zero;
            view.hintHighlight.transform.localScale = Vector3.one;

            model.hintsUsedInCurrentLevel++;

            view.ToggleHint(true);

            var timeRemaining = 6.0f;

            // The highlight lasts 6 seconds of frame time, or ends on the first frame after a
            // hidden-object click.
            while (timeRemaining > 0 && !_interruptHint)
            {
                timeRemaining -= Time.deltaTime;
                yield return null;
            }

            _interruptHint = false;

            randomActiveObject.transform.parent = originalParentTransform;
            view.hintHighlight.transform.parent = view.hintOverlay.transform.parent;

            view.ToggleHint(false);
        }

        private IEnumerator ShowMissedClickHint()
        {
            if (_isShowingMissedClickHint)
            {
                yield break;
            }

            _isShowingMissedClickHint = true;
            // The view shows missedClickHint1 when a hint is available and missedClickHint2
            // otherwise.
            view.ToggleMissedClickHint(true, model.isHintAvailable);

            var timeRemaining = 3.0f;

            while (timeRemaining > 0 && !_interruptHint)
            {
                timeRemaining -= Time.deltaTime;
                yield return null;
            }

            view.ToggleMissedClickHint(false, model.isHintAvailable);
            _isShowingMissedClickHint = false;
            _interruptHint = false;
        }

        private void OnLevelComplete()
        {
            view.ToggleHintButtonInteractable(false);
        }

        private void ResetLevel()
        {
            // Stopping the cooldown group ends any running countdown where it stands, and the hint
            // button becomes interactable again.
            CoroutineManager.StopAllCoroutines(HINT_COROUTINE_NAME);
            view.ToggleHintButtonInteractable(true);
        }

        #endregion
    }
}
