/*
 * Runs the ball caller's display. It takes ball objects from a fixed pool and shows each newly
 * called ball enlarged beside the selected panel. It then slides that ball into the first history
 * slot while older balls shift one slot along or roll out. Control loops through ShowBall,
 * ScaleUp, OnScaleUpComplete, ShiftNewBall, WaitForShiftAnim, DoShiftAnim and OnCompleteShift back
 * into StartBallCaller. When callerModel reports no ball available, RollOutAllBalls and
 * DispatchOutOfBalls end the round with the out-of-balls signal. Pauses are handled by polling
 * callerModel.isPaused and by parking the flow in _ballPauseStage1 or _resumeBallCaller until
 * OnResumeCaller. InitView must run before the caller starts, because it builds the pool and the
 * slot positions.
 */
using UnityEngine;
using Zenject;
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
    public class BallHopperView : VBSceneView
    {
        /// <summary>
        /// Pairs a pooled ball object with the called number it currently shows. The id is the
        /// value added to and removed from callerModel's visible-ball list.
        /// </summary>
        private class BallInfo
        {
            public GameObject gameObject;
            public int id;

            public BallInfo(GameObject go, int id)
            {
                this.gameObject = go;
                this.id = id;
            }
        }

        public GameObject ballPrefab;
        public List<Sprite> ballSkin;
        private const string BALL_SKIN_PREFIX = "ball_";

        /// <summary>
        /// Number of ball objects CacheBalls creates and GetNewBallFromCache cycles through.
        /// RollOut also uses it to choose a sibling index.
        /// </summary>
        public int cacheSize = 5;

        public Signal<GameStartDataVO> OnStartAnimCompleteSignal = new Signal<GameStartDataVO>();

        public float ballOffset = .55f;

        public Signal<int> onShowBall;

        /// <summary>
        /// Holds a ball whose grow animation finished while the caller was paused. OnResumeCaller
        /// hands it to OnScaleUpComplete.
        /// </summary>
        private BallInfo _ballPauseStage1;
        /// <summary>
        /// Set when the shift into slot 0 finished while paused, so OnResumeCaller restarts the
        /// caller instead of continuing a ball.
        /// </summary>
        private bool _resumeBallCaller = false;

        public CallerBoardView boardView;

        //Hopper
        public RectTransform historyPanel;
        public Vector3[] cachedPositionsTablet;
        /// <summary>
        /// Local positions of the history slots, where index 0 is the newest ball. The array length
        /// caps how many balls stay visible before older ones roll out.
        /// </summary>
        private Vector3[] _cachedPositions;

        public RectTransform selectedPanel;
        /// <summary>
        /// Pool index that GetNewBallFromCache hands out next; it wraps back to 0 at cacheSize.
        /// </summary>
        private int _activeCachedBallIndex = 0;

        public RectTransform resetTransform;


        public OutOfBallsSignal outOfBallsSignal;

        public CallerSpeedControlView speedControl;

        private List<BallInfo> _cachedBalls;
        /// <summary>
        /// Balls currently sitting in history slots, newest first, because both OnCompleteShift and
        /// RestoreBallHopperView insert at index 0.
        /// </summary>
        private List<BallInfo> _activeCachedBalls;

        public OnBingoNumberCallSignal numCallSignal;
        public WildBallStartSignal wildBallStartSignal;
       
        public Text _RemainingBallsLabel = null;

        [HideInInspector]
        public bool isPhone;
        public float shiftScale;
        public float SCALE_UP;
        public float SCALE_UP_ANIM_TIME;
        public float ROLL_OUT_ANIM_TIME;
        public float SHIFT_BALLS_ANIM_TIME;
        public float SHIFT_NEW_BALL_ANIM_TIME;

        // Reset Hooks
        public System.Action OnRollOutAllBalls;
        public CallerModel callerModel { get; set; }

        [HideInInspector]
        public VBAudioController vbAudioController;
        public ConfigModel configModel;

        private const string COROUTINES_MANAGER_NAME = "com.norvedor.videobingo.BallHopperView";

        public override bool InitView()
        {
            if (!base.InitView())
            {
                return false;
            }

            UIObjectId = UIConstants.MAIN_GAME_BALL_SPEED_PANEL;

            onShowBall = new Signal<int>();
            RefreshActiveBallCache();

            // On phone, three slots are spread across historyPanel's width at its anchored y: left
            // edge, centre and right edge. For example, an anchored x of 0 with width 300 gives x
            // values of -150, 0 and 150. The z value is taken from the panel's world position.
            if (isPhone)
            {
                _cachedPositions = new Vector3[3];
                _cachedPositions[0] = new Vector3(historyPanel.anchoredPosition.x - (historyPanel.rect.width / 2f), historyPanel.anchoredPosition.y, historyPanel.position.z);
                _cachedPositions[1] = new Vector3(historyPanel.anchoredPosition.x, historyPanel.anchoredPosition.y, historyPanel.position.z);
                _cachedPositions[2] = new Vector3(historyPanel.anchoredPosition.x + (historyPanel.rect.width / 2f), historyPanel.anchoredPosition.y, historyPanel.position.z);
            }
            else
            {
                // On tablet the inspector array is used as is, so its length decides how many
                // balls are kept in history.
                _cachedPositions = cachedPositionsTablet;
            }

            CacheBalls();
            // _RemainingBallsLabel is dereferenced here, so it must be assigned in the scene.
            _RemainingBallsLabel.text = "";

            return true;
        }

        public override void ResetView(ResetViewVO vo)
        {
            base.ResetView(vo);

            speedControl.ResetView(vo);
            RefreshActiveBallCache();
        }

        public override void ResetViewPosition(ResetViewPositionVO vo)
        {
            base.ResetViewPosition(vo);
            speedControl.ResetViewPosition(vo);
            if (vo.isPhone)
            {
                // Phone layout moves along y and tablet along x. This parks the panel at
                // resetTransform's coordinate on that axis; PlayGameStartAnim tweens it back to
                // initPosition.
                transform.localPosition = new Vector3(transform.localPosition.x, resetTransform.localPosition.y, transform.localPosition.z);
            }
            else
            {
                transform.localPosition = new Vector3(resetTransform.localPosition.x, transform.localPosition.y, transform.localPosition.z);
            }
        }

        public override void PlayGameStartAnim(GameStartDataVO vo)
        {
            base.PlayGameStartAnim(vo);
            if (vo.isPhone)
            {
                LeanTween.moveLocalY(this.gameObject, initPosition.y, vo.animDuration);
            }
            else
            {
                LeanTween.moveLocalX(this.gameObject, initPosition.x, vo.animDuration);
            }
            // Fires OnStartAnimCompleteSignal after animDuration, which matches the length of the
            // move tween.
            CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, OnStartAnimComplete(vo));

            boardView.PlayGameStartAnim(vo);
            speedControl.PlayGameStartAnim(vo);
        }

        private IEnumerator OnStartAnimComplete(GameStartDataVO vo)
        {
            yield return new WaitForSeconds(vo.animDuration);
            this.OnStartAnimCompleteSignal.Dispatch(vo);
        }

        public void OnPauseCaller()
        {

        }
        /// <summary>
        /// Resumes whichever stage was parked, checking _resumeBallCaller first. Each branch clears
        /// its own state, so a second resume does nothing.
        /// </summary>
        public void OnResumeCaller()
        {
            if (_resumeBallCaller)
            {
                StartBallCaller(1);
                _resumeBallCaller = false;
            }
            else
            {
                if (_ballPauseStage1 != null)
                {
                    OnScaleUpComplete(_ballPauseStage1);
                    _ballPauseStage1 = null;
                }
            }
        }

        /// <summary>
        /// Starts ShowBall while the model still has balls; otherwise ends the round. timeScale
        /// only affects the roll-out waits.
        /// </summary>
        public void StartBallCaller(float timeScale)
        {
            if (callerModel.isBallAvailable())
            {
                CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, ShowBall());
            }
            else
            {
                CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, RollOutAllBalls(timeScale));
            }
        }


        /// <summary>
        /// Invokes OnRollOutAllBalls, which must be set because it is called without a null check.
        /// It then waits one second times timeScale and clears the parked pause state so a later
        /// resume does not restart calling. Finally it rolls out every history ball.
        /// </summary>
        private IEnumerator RollOutAllBalls(float timeScale)
        {
            OnRollOutAllBalls.Invoke();
            yield return new WaitForSeconds(1 * timeScale);
            _ballPauseStage1 = null;
            _resumeBallCaller = false;
            // RollOut removes a ball from _activeCachedBalls only in its tween-completion
            // callback, not during this loop.
            foreach (BallInfo b in _activeCachedBalls)
            {
                RollOut(b);
            }
            CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, DispatchOutOfBalls(timeScale));
        }

        /// <summary>
        /// After another second, both the local history and the model's visible balls are emptied
        /// before the out-of-balls signal fires.
        /// </summary>
        private IEnumerator DispatchOutOfBalls(float timeScale)
        {
            yield return new WaitForSeconds(1 * timeScale);
            _activeCachedBalls.Clear();
            callerModel.visibleCachedBalls.Clear();
            outOfBallsSignal.Dispatch();
        }

        /// <summary>
        /// Linear search by sprite name that returns null when no sprite matches.
        /// </summary>
        private Sprite GetBallSkinByName(string name)
        {
            for (int i = 0, cnt = ballSkin.Count; i < cnt; i++)
            {
                if (ballSkin[i].name == name)
                {
                    return ballSkin[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Chooses the skin name by ball type: "ball_wild", "ball_bonus_" plus the letter, "ball_"
        /// plus the letter, or "ball_prize". A normal ball whose letter prints as B looks up
        /// "ball_B". Any other type yields null.
        /// </summary>
        private Sprite GetSkinByBallType(CallerBall callerBall, BingoNumber bn)
        {
            Sprite ss = null;
            switch (callerBall.ballType)
            {
                case "wild":
                    ss = GetBallSkinByName("ball_wild");
                    break;
                case "bonus":
                    ss = GetBallSkinByName("ball_bonus_" + bn.letter.ToString());
                    break;
                case "normal":
                    ss = GetBallSkinByName(BALL_SKIN_PREFIX + bn.letter.ToString());
                    break;
                case "prize":
                    ss = GetBallSkinByName("ball_prize");
                    break;
            }
            return ss;
        }

        private GameObject currentBall;
        /// <summary>
        /// Waits frame by frame while paused, then takes the next pool object and places it
        /// ballOffset to the left of selectedPanel at zero scale. It then reads the next ball from
        /// the model and skins it.
        /// </summary>
        private IEnumerator ShowBall()
        {

            while (callerModel.isPaused)
            {
                yield return null;
            }
            currentBall = GetNewBallFromCache();

            currentBall.transform.position = selectedPanel.position + Vector3.left * ballOffset;
            currentBall.transform.localScale = Vector3.zero;
            currentBall.transform.rotation = Quaternion.identity;

            CallerBall ball = callerModel.GetNextBall();

            // ballNumber arrives as a string; int.Parse throws on non-numeric text.
            int bingoNumberInt = int.Parse(ball.ballNumber);
            BingoNumber bingoNumber = Utility.NumberToBingoNumber(bingoNumberInt);

            Sprite skin = GetSkinByBallType(ball, bingoNumber);

            currentBall.GetComponent<BingoBallView>().UpdateView(bingoNumber, ball.ballType, skin);

            // Wild balls dispatch only the wild signal, with no number call. Bonus balls increment
            // the model's bonus count, float "+1Ball" over the label, dispatch the number call and
            // queue a vocal 1 second later. Every other type just dispatches the number call.
            switch (ball.ballType)
            {
                case "wild":
                    VBLog.LeaveBreadcrumb("Balltype: WildBall");
                    wildBallStartSignal.Dispatch();
                    break;
                case "bonus":
                    callerModel.GetBonusBallCount = callerModel.GetBonusBallCount + 1;
                    VBLog.LeaveBreadcrumb("Balltype: BonusBall");
                    CoinAnimator.ShowTextFloatEffect(_RemainingBallsLabel.transform, "+1Ball");
                    numCallSignal.Dispatch(bingoNumber);
                    CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, vbAudioController.PlayVocalDelayed("BonusBall", 1));
                    break;
                default:
                    numCallSignal.Dispatch(bingoNumber);
                    break;
            }
            BallInfo newBall = new BallInfo(currentBall, bingoNumberInt);
            ScaleUp(newBall);

            // Number audio is played for every type except wild.
            if (ball.ballType != "wild")
                vbAudioController.PlayCalledNumber(bingoNumber);

            UpdateBallsRemainingLabel(callerModel.remainingBallCount);

        }

        /// <summary>
        /// Reports the model's called-ball count, then grows the ball to SCALE_UP. The tween's
        /// completion continues the chain.
        /// </summary>
        private void ScaleUp(BallInfo ball)
        {
            onShowBall.Dispatch(callerModel.NumOfBallsCalled);
            LeanTween.scale(ball.gameObject, new Vector2(SCALE_UP, SCALE_UP), SCALE_UP_ANIM_TIME).setOnComplete(() =>
            {
                OnScaleUpComplete(ball);
            });
        }

        /// <summary>
        /// If the caller is paused when the grow ends, the ball is parked for OnResumeCaller
        /// instead of moving on.
        /// </summary>
        private void OnScaleUpComplete(BallInfo ball)
        {
            if (!callerModel.isPaused)
            {
                CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, ShiftNewBall(ball));
            }
            else
            {
                _ballPauseStage1 = ball;
            }
        }

        /// <summary>
        /// Adds frame time only while unpaused, so a pause lengthens the wait rather than consuming
        /// it.
        /// </summary>
        private IEnumerator WaitForShiftAnim(float timeInSeconds, BallInfo ball)
        {
            var timeElapsed = 0f;
            while (timeElapsed < timeInSeconds)
            {
                if (!callerModel.isPaused)
                {
                    timeElapsed += Time.deltaTime;
                }
                yield return null;
            }
            DoShiftAnim(ball);
        }

        /// <summary>
        /// The new ball shrinks to shiftScale and moves to slot 0. The active ball at list index i
        /// moves to slot i+1 if that slot exists; otherwise it rolls out. With 3 slots and 3 active
        /// balls, indices 0 and 1 shift to slots 1 and 2, and index 2 rolls out.
        /// </summary>
        private void DoShiftAnim(BallInfo ball)
        {
            LeanTween.scale(ball.gameObject, Vector3.one * shiftScale, 1f);
            // On completion the ball becomes the head of the list and the next call starts, so the
            // loop continues from here.
            LeanTween.moveLocal(ball.gameObject, _cachedPositions[0], SHIFT_NEW_BALL_ANIM_TIME).setOnComplete(() =>
            {
                OnCompleteShift(ball);
            });

            for (int i = 0; i < _activeCachedBalls.Count; i++)
            {
                BallInfo a = _activeCachedBalls[i];
                if (i + 1 < _cachedPositions.Length)
                {
                    ShiftBall(a, _cachedPositions[i + 1], i + 1);
                }
                else
                {
                    RollOut(a);
                }
            }
        }

        /// <summary>
        /// Registers the ball as visible, then waits the rest of the call interval: speed minus the
        /// grow and shift times. For example, a speed of 3 with times of 0.5 and 0.5 leaves 2
        /// seconds. A remainder of zero or less skips the wait.
        /// </summary>
        private IEnumerator ShiftNewBall(BallInfo ball)
        {
            callerModel.AddVisibleCachedBall(ball.id);
            float _rem = callerModel.speed - SCALE_UP_ANIM_TIME - SHIFT_NEW_BALL_ANIM_TIME;
            CoroutineManager.StartCoroutine(COROUTINES_MANAGER_NAME, WaitForShiftAnim(_rem,ball));
            yield return null;
        }

        /// <summary>
        /// Unregisters the ball from the model at once, then moves it right by half its width while
        /// shrinking it to zero and spinning it -360 degrees. The ball leaves _activeCachedBalls
        /// only when the scale tween completes.
        /// </summary>
        private void RollOut(BallInfo ball, float timeScale = 1)
        {
            RectTransform rt = ball.gameObject.GetComponent<RectTransform>();
            float animTime = ROLL_OUT_ANIM_TIME * timeScale;
            callerModel.RemoveVisibleCachedBall(ball.id);
            
            
            // Moves the ball to sibling index childCount minus cacheSize among the children of
            // historyPanel's parent, which changes its draw order.
            ball.gameObject.transform.SetSiblingIndex(ball.gameObject.transform.parent.childCount- cacheSize);
            LeanTween.moveLocalX(ball.gameObject, rt.anchoredPosition.x + (rt.sizeDelta.x / 2),animTime);
            LeanTween.scale(ball.gameObject, Vector3.zero, animTime).setOnComplete(() =>
            {
                OnRollOut(ball);
            });
            
            LeanTween.value(ball.gameObject, 0, -360, animTime).setOnUpdate((float rotZ) =>
            {
                Vector3 r = ball.gameObject.transform.localEulerAngles;
                ball.gameObject.transform.localRotation = Quaternion.Euler(r.x, r.y, rotZ);
            });
        }

        private void OnRollOut(BallInfo ball)
        {
            _activeCachedBalls.Remove(ball);
        }

        /// <summary>
        /// Moves the ball to the target slot while spinning it one full turn over
        /// SHIFT_BALLS_ANIM_TIME.
        /// </summary>
        private void ShiftBall(BallInfo ball, Vector3 targetPosition, int index)
        {
            LeanTween.moveLocal(ball.gameObject, targetPosition, SHIFT_BALLS_ANIM_TIME);
            LeanTween.value(ball.gameObject, 0, -360, SHIFT_BALLS_ANIM_TIME).setOnUpdate((float rotZ) =>
            {
                Vector3 r = ball.gameObject.transform.localEulerAngles;
                ball.gameObject.transform.localRotation = Quaternion.Euler(r.x, r.y, rotZ);
            });
        }

        /// <summary>
        /// If paused, sets _resumeBallCaller instead of calling the next ball.
        /// </summary>
        private void OnCompleteShift(BallInfo ball)
        {
            _activeCachedBalls.Insert(0, ball);
            if (!callerModel.isPaused)
            {
                StartBallCaller(1);
            }
            else
            {
                _resumeBallCaller = true;
            }
        }

        public override void PlayGameOverAnim(GameOverDataVO vo)
        {
            base.PlayGameOverAnim(vo);
            if (vo.isPhone)
            {
                LeanTween.moveLocalY(this.gameObject, resetTransform.localPosition.y, vo.animDuration);
            }
            else
            {
                LeanTween.moveLocalX(this.gameObject, resetTransform.localPosition.x, vo.animDuration);
            }


            this.boardView.PlayGameOverAnim(vo);
            speedControl.PlayGameOverAnim(vo);
        }

        /// <summary>
        /// Counts the label up from 0 to startBallCount inclusive, one step every 0.03 seconds.
        /// Because this is a do-while loop, 0 is shown at least once.
        /// </summary>
        public IEnumerator RollingNumbers()
        {
            int currentNumber = 0;


            do
            {
                int curNum = currentNumber;
                currentNumber++;

                UpdateBallsRemainingLabel(curNum);

                yield return new WaitForSeconds(0.03f);
            }
            while (currentNumber <= callerModel.startBallCount);
        }

        /// <summary>
        /// Phone shows only the number. Tablet adds a second line reading "Ball" for exactly 1 and
        /// "Balls" otherwise, such as "2\nBalls".
        /// </summary>
        public void UpdateBallsRemainingLabel(int remainingBalls)
        {
            if (configModel.isPhone)
            {
                _RemainingBallsLabel.text = remainingBalls.ToString();
            }
            else {
                _RemainingBallsLabel.text = remainingBalls.ToString() + "\n" + (remainingBalls != 1 ? "Balls" : "Ball");
            }
            
        }

        /// <summary>
        /// Rebuilds the history after a reload from up to slot-count entries at the head of
        /// visibleCachedBalls. Each entry gets a pool object placed directly in its slot at
        /// shiftScale.
        /// </summary>
        public void RestoreBallHopperView()
        {
            callerModel.ResetLastCalledBall();
            int num = _cachedPositions.Length;
            // GetRange's count is capped by both the list size and the slot count, so a short list
            // is not read past its end.
            List<int> recentCachedBalls = callerModel.visibleCachedBalls.GetRange(0, Mathf.Min(callerModel.visibleCachedBalls.Count, num));

            if (recentCachedBalls.Count == 0)
            {
                return;
            }

            // Iterates backwards and inserts each ball at index 0, so entry i ends up at list
            // index i and in slot i. For example, visible [12, 7, 30] inserts 30, then 7, then 12,
            // giving [12, 7, 30].
            for (int i = recentCachedBalls.Count - 1; i >= 0; i--)
            {
                var cachedBallNumber = recentCachedBalls[i];
                currentBall = GetNewBallFromCache();

                currentBall.transform.localPosition = _cachedPositions[i];
                currentBall.transform.localScale = Vector3.one * shiftScale;
                currentBall.transform.rotation = Quaternion.identity;

                // Get the ball and number
                CallerBall ball = callerModel.GetBallByNumber(cachedBallNumber);
                int bingoNumberInt = int.Parse(ball.ballNumber);
                BingoNumber bingoNumber = Utility.NumberToBingoNumber(bingoNumberInt);

                // Get sprite
                Sprite skin = GetSkinByBallType(ball, bingoNumber);

                // Init ball
                currentBall.GetComponent<BingoBallView>().UpdateView(bingoNumber, ball.ballType, skin);
                BallInfo newBall = new BallInfo(currentBall, cachedBallNumber);

                _activeCachedBalls.Insert(0, newBall);
            }
        }

        // Pooling
        GameObject GetNewBallFromCache()
        {
            // Hands out pool objects in round-robin order; the same object comes back after
            // cacheSize calls, whatever its current state.
            GameObject cb = _cachedBalls[_activeCachedBallIndex].gameObject;

            // Cycle active cache
            _activeCachedBallIndex++;
            if (_activeCachedBallIndex >= cacheSize)
            {
                _activeCachedBallIndex = 0;
            }

            return cb;
        }

        /// <summary>
        /// Resets the pool cursor and empties the history list, creating the list on first use.
        /// </summary>
        void RefreshActiveBallCache()
        {
            _activeCachedBallIndex = 0;
            if (_activeCachedBalls == null)
            {
                _activeCachedBalls = new List<BallInfo>();
            }
            else
            {
                _activeCachedBalls.Clear();
            }
        }

        /// <summary>
        /// Creates cacheSize balls under historyPanel's parent, hidden at zero scale, each with id
        /// 0 until it is used.
        /// </summary>
        void CacheBalls()
        {
            _cachedBalls = new List<BallInfo>();

            for (int i = 0; i < cacheSize; i++)
            {
                GameObject ball = GameObject.Instantiate(ballPrefab);
                ball.transform.SetParent(historyPanel.parent);
                ball.transform.position = Vector3.zero;
                ball.transform.localScale = Vector3.zero;
                ball.AddComponent<Animation>();
                _cachedBalls.Add(new BallInfo(ball, 0));
            }
        }

        /// <summary>
        /// Stops this view's coroutines and destroys any parked ball, the board and speed-control
        /// components and the label. It also drops signal references. Exceptions are logged, and
        /// base.Cleanup still runs in the finally block.
        /// </summary>
        public override void Cleanup()
        {
            try
            {
                CoroutineManager.RemoveManager(COROUTINES_MANAGER_NAME);
                if (_ballPauseStage1 != null)
                {
                    Destroy(_ballPauseStage1.gameObject);
                }
                Destroy(boardView);
                Destroy(speedControl);
                Destroy(_RemainingBallsLabel);
                ballSkin.Clear();

                outOfBallsSignal = null;
                _activeCachedBalls.Clear();

                numCallSignal = null;
                wildBallStartSignal = null;
                onShowBall = null;

                RefreshActiveBallCache();
                _cachedBalls.Clear();
                _cachedBalls = null;
                currentBall = null;
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[[BallHopperView]: Cleanup: Error", e));
            }
            finally
            {
            base.Cleanup();
            }
        }
    }
}
