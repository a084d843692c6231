/*
 * Runs a ball-drop minigame scene in Unity: the entry sequence, first-visit medallion grants, ball
 * drops, reward display, XP and level-up animations, and the exit sequence. Zenject calls Init to
 * store the services and subscribe to them, and then Start calls Begin, which runs
 * CheckForTutorial and then DoStartGame. A drop starts at OnDropButtonClicked, which calls the
 * service's AttemptDropBall and then DropBall. The service then raises ResultHit, which leads
 * through DoStartReward and EndDisplayRewardResults to ClaimReward and UpdateProgress. That path
 * ends either in the level-up chain or in PlayAgain, which re-attaches the ball and re-enables the
 * buttons. The component also acts as a pausable clock for SynchronizedMover, running from ball
 * attach until a result is hit, while the isDropping, starting and leaving flags gate teardown and
 * the debug entry points.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Frame;
using Frame.AssetLoading;
using Frame.Logger;
using Frame.Logger.CrashAnalytics;
using Frame.ScreenManagement;
using Frame.Utils;
using Raltero.Modules.Analytics;
using Raltero.Modules.GrandUsers;
using Raltero.Modules.Hud;
using Raltero.Modules.HostNotifications;
using Raltero.Modules.UI.Iris;
using IXDEFEN;
using TMPro;
using UnityEngine;
using Zenject;
using UnityEngine.UI;

namespace Raltero.Modules.MillionaireMachine
{
    public class WinomaticMiniGame : MonoBehaviour, ISynchronizedTimeSource
    {
        public static readonly string SWRVE_MILLIONAIRE_MACHINE_BALL_DROPPED_CUSTOM_EVENT = "millionairemachine.ball-dropped";
        /// <summary>
        /// Clock read by SynchronizedMover. While running, timerBase holds an offset from
        /// Time.time, and while paused it holds the frozen value. For example, if the clock is
        /// paused at 10 and resumed when Time.time is 50, timerBase becomes -40, so at Time.time 53
        /// this returns 13.
        /// </summary>
        public float time
        {
            get
            {
                var t = timerBase;
                if (timerRunning)
                {t += Time.time;}
                return t;
            }
            // Stores the value as an offset when running, so that the getter returns exactly this
            // value in the current frame and keeps advancing from there.
            set
            {
                if (timerRunning)
                {value -= Time.time;}
                timerBase = value;
            }
        }

        /// <summary>
        /// Converts the offset back into an absolute value. Continuing the example, a pause at
        /// Time.time 55 turns -40 into 15, which the getter then returns unchanged. Calling it
        /// twice is a no-op, thanks to the early return.
        /// </summary>
        private void PauseTimer()
        {
            if (!timerRunning)
            {return;}
            timerRunning = false;
            timerBase += Time.time;
        }

        /// <summary>
        /// Inverse of PauseTimer: it subtracts the current Time.time so that the getter resumes
        /// from the frozen value without a jump.
        /// </summary>
        private void ResumeTimer()
        {
            if (timerRunning)
            {return;}
            timerRunning = true;
            timerBase -= Time.time;
        }

        /// <summary>
        /// Claims the shared default time source only if no other source holds it, so an existing
        /// source is never replaced.
        /// </summary>
        private void OnEnable()
        {
            if (SynchronizedMover.defaultTimeSource == null)
            {SynchronizedMover.defaultTimeSource = this;}
        }

        /// <summary>
        /// Clears the shared source only if this instance still owns it, leaving another instance's
        /// registration intact.
        /// </summary>
        private void OnDisable()
        {
            if (SynchronizedMover.defaultTimeSource == this)
            {SynchronizedMover.defaultTimeSource = null;}
        }

        [Inject]
        public void Init(
            IMillionaireMachineModel millionaireMachineModel, 
            IMillionaireMachineService millionaireMachineService, 
            IHudController hudController,
            IAssetLoadingService assetService,
            IPopupService popupService,
            IUIIrisService irisService,
            IGrandUser user,
            IHostNotificationsService notificationsService,
            SignalBus signalBus)
        {
            _millionaireMachineModel = millionaireMachineModel;
            _millionaireMachineService = millionaireMachineService;
            _hudController = hudController;
            _assetService = assetService;
            _popupService = popupService;
            _irisService = irisService;
            _notificationsService = notificationsService;
            _user = user;
            _signalBus = signalBus;

            // These three service events are removed again in OnDestroy. The iris CloseRequested
            // handler instead removes itself inside StopMusic.
            _millionaireMachineService.TurnOffRewardTriggersRequested += TurnOffRewardTriggers;
            _millionaireMachineService.ResultHit += OnResultIndexHit;   
            _millionaireMachineService.SetWinningSlotRequested += ReturnWinningSlot; 

            crashAnalyticsFlowDropBall = new CrashAnalyticsFlow("Millionaire Machine Drop Ball");
            crashAnalyticsFlowMain = new CrashAnalyticsFlow("Millionaire Machine Main");

            _irisService.CloseRequested += StopMusic;
        }

        private void StopMusic()
        {
            Jukebox.Inst.PlayNoMusic(1.2f);
            // Unsubscribes on the first close, so the music fade runs at most once per
            // subscription.
            _irisService.CloseRequested -= StopMusic;
        }        

        private void Start()
        {
            RalteroLog.BeginUserFlow(crashAnalyticsFlowMain);

            _millionaireMachineService.SetWinomaticPlayback(playback);

            // Button handlers are attached before Begin, but the buttons are only enabled at the
            // end of DoStartGame.
            dropButton.DropButtonClicked += OnDropButtonClicked;
            buyButton.DropButtonClicked += OnBuyButtonClicked;

            Begin();
        }

        /// <summary>
        /// Teardown. Subscriptions and the label coroutine are stopped before the ball object is
        /// destroyed and the close signal is fired.
        /// </summary>
        private void OnDestroy()
        {
            MillionaireMachineSROptions.RemoveOptions();
            StopToggleLevelLabel();
            StopWinnerBoard();

            bumperHeads = null;
            dropButton.DropButtonClicked -= OnDropButtonClicked;
            buyButton.DropButtonClicked -= OnBuyButtonClicked;
            _millionaireMachineService.ResultHit -= OnResultIndexHit;
            _millionaireMachineService.TurnOffRewardTriggersRequested -= TurnOffRewardTriggers;
            _millionaireMachineService.SetWinningSlotRequested -= ReturnWinningSlot;

            // If the scene is destroyed mid-drop, the reward is still claimed at the ball's last
            // viewport position. EndDisplayRewardResults clears isDropping after its own claim,
            // which prevents a second claim here.
            if (isDropping)
                _millionaireMachineService.ClaimReward(BallViewportPosition());

            Destroy(WinomaticBallObj);

            _signalBus.Fire<MMCloseSignal>();
            RalteroLog.EndUserFlow(crashAnalyticsFlowMain);
        }

        public void Begin()
        {
            _signalBus.Fire(new MMEnterSignal());

            MillionaireMachineSROptions.RegisterOptions(_millionaireMachineModel, playback);

            RalteroLog.LeaveBreadcrumbTrail();

            // Stays true until the end of DoStartGame, and DebugBegin refuses to restart while it
            // is set.
            starting = true;
            UpdateWinomaticBallCounter();
            UpdateWinomaticWinAmounts(false);

            StartCoroutine(CheckForTutorial());
        }

        /// <summary>
        /// Decides whether to play the first-entry host notification and grant free medallions,
        /// then always starts DoStartGame at the end.
        /// </summary>
        private IEnumerator CheckForTutorial()
        {
            if (!IsTutorialCompleted())
            {
                // Runs only while at least one of the two medallion steps is still incomplete.
                if (!_user.IsFTUEComplete("mmFreeMedallion1") || !_user.IsFTUEComplete("mmFreeMedallion2"))
                {
                    int medallionCount = 2;
                    var key = HostKeyMMFirstEntry;

                    // If exactly one medallion step is already complete, only one medallion is
                    // granted and the single-medallion notification key is used instead.
                    if (_user.IsFTUEComplete("mmFreeMedallion1") || _user.IsFTUEComplete("mmFreeMedallion2"))
                    {
                        medallionCount--;
                        key = HostKeyMMFirstEntryOneMedallion;
                    }

                    // The first-entry step is marked complete only when the notification's
                    // callback runs.
                    _notificationsService.ShowNotification(key, HostNotificationType.FTUE, "mmFirstEntry", () =>
                    {
                        _user.CompleteFTUE("mmFirstEntry");
                        _user.MarkMachinePlayed(_millionaireMachineService.MachineSku);
                    });

                    yield return 3f;

                    // Each run of this callback completes the first medallion step that is still
                    // incomplete and refreshes the counter, so two runs complete both steps in
                    // order.
                    _millionaireMachineService.AddHostMedallions(medallionCount, true, () =>
                    {
                        if (!_user.IsFTUEComplete("mmFreeMedallion1"))
                        {
                            _user.CompleteFTUE("mmFreeMedallion1");
                        }
                        else if (!_user.IsFTUEComplete("mmFreeMedallion2"))
                        {
                            _user.CompleteFTUE("mmFreeMedallion2");
                        }

                        UpdateWinomaticBallCounter();
                    });
                }
                else
                {
                    // Both medallion steps are already complete, so the first-entry step is
                    // completed without showing a notification.
                    _user.CompleteFTUE("mmFirstEntry");
                }
            }
            else
            {
                if (!IsTutorialCompleted())
                {
                    _user.CompleteFTUE("mmFirstEntry");
                }
            }
            
            StartCoroutine(DoStartGame());
        }

        private bool IsTutorialCompleted()
        {
            return _user.IsFTUEComplete("mmFirstEntry");
        }

        /// <summary>
        /// Plays the show animation only from the "off" state. StopWinnerBoard runs first so that
        /// repeated shows never stack duplicate handlers on LastJackpotWinnerUpdated. In any other
        /// state, only the text is refreshed.
        /// </summary>
        public void ShowWinnerBoard()
        {
            if (WinomaticWinnerboardAnim.GetCurrentAnimatorStateInfo(0).IsName("off"))
            {
                StopWinnerBoard();
                WinomaticWinnerboardAnim.SetTrigger("show");
                _millionaireMachineService.LastJackpotWinnerUpdated += UpdateWinnerBoard;
                UpdateWinnerBoard();
                Jukebox.Inst.PlaySFX("sfx_wom_machineArm");
            }
            else
            {
                UpdateWinnerBoard();
            }
        }
        /// <summary>
        /// Always unsubscribes from winner updates, but plays the hide animation only if the board
        /// has reached its idle state.
        /// </summary>
        private void HideWinnerBoard()
        {
            StopWinnerBoard();

            if (WinomaticWinnerboardAnim.GetCurrentAnimatorStateInfo(0).IsName("winnerBoard_idle"))
            {
                WinomaticWinnerboardAnim.SetTrigger("hide");
                Jukebox.Inst.PlaySFX("sfx_wom_machineArm");
            }
        }

        private void StopWinnerBoard()
        {
            _millionaireMachineService.LastJackpotWinnerUpdated -= UpdateWinnerBoard;
        }

        /// <summary>
        /// Leaves every text untouched when there is no winner name. A past win time is shown as
        /// elapsed days, hours and minutes, so a win 26 hours and 5 minutes ago reads "1d 2h 5m
        /// ago". A win time at or after now clears the time text.
        /// </summary>
        private void UpdateWinnerBoard()
        {
            if (!string.IsNullOrEmpty(_millionaireMachineModel.LastJackpotWinner))
            {
                PreviousWinnerNameText.text = _millionaireMachineModel.LastJackpotWinner;
                PreviousWinnerAmountText.text = FormattingTools.FormatCoins(_millionaireMachineModel.LastJackpotReward);

                var winTime = _millionaireMachineModel.LastJackpotWinTime;

                if (winTime < DateTime.UtcNow)
                {
                    var now = DateTime.UtcNow;
                    var ts = now.Subtract(winTime);

                    PreviousWinnerTimeText.text = $"{ts.Days}d {ts.Hours}h {ts.Minutes}m ago";
                }
                else
                {
                    PreviousWinnerTimeText.text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Entry sequence. The waits add up to 1.5 + 0.2 + 1 + 1 seconds before the ball is
        /// attached, plus 0.5 seconds inside the attach step, so the buttons unlock about 4.2
        /// seconds after this starts.
        /// </summary>
        private IEnumerator DoStartGame()
        {
            Jukebox.Inst.PlayMusic("mus_wom_intro", 0.5f);
            var tier = _millionaireMachineModel.CurrentMachineConfig.ArtTier;
            UpdateWinomaticWinAmounts(false);

            MainCamAnim.SetTrigger("moveIn");
            // The station trigger name is built from the config's art tier, so tier 2 fires
            // "activatelvl2".
            WinomaticStationAnim.SetTrigger("activatelvl" + tier);
            Jukebox.Inst.PlaySFX("sfx_wom_open");

            yield return new UnityEngine.WaitForSeconds(1.5f);
            WinomaticStand.SetActive(false);

            yield return new UnityEngine.WaitForSeconds(0.2f);
            priceboard.gameObject.SetActive(true);
            iTween.ScaleTo(priceboard, iTween.Hash("scale", Vector3.one, "time", 0.3f));

            yield return new UnityEngine.WaitForSeconds(1f);

            // The bucket, the alternating level label and the winner board appear only when the
            // service reports the jackpot as enabled.
            if (_millionaireMachineService.JackpotIsEnabled)
            {
                ShowBucket();
                ToggleLevelLabel();

                ShowWinnerBoard();
            }

            ShowPegs();

            // Moves the XP effect to its origin before the bar animates to the current progress.
            XpFx.localPosition = Vector3.zero;
            UpdateXpBar();

            WinomaticButtonsAnim.SetTrigger("show");

            yield return new UnityEngine.WaitForSeconds(1);
            WinomaticBallCounterAnim.Play("idl_display");

            yield return DoAttachWinomaticBallToDropper();
            dropButton.EnableButton();
            buyButton.EnableButton();
            Jukebox.Inst.PlayMusic("mus_wom_loop", 1.5f);
            starting = false;
        }

        private void LeaveGame()
        {
            RalteroLog.LeaveBreadcrumbTrail();
            StartCoroutine(DoLeaveGame());
        }

        /// <summary>
        /// Exit sequence. It mirrors DoStartGame in reverse and sets leaving for its whole
        /// duration, so DebugLeaveGame cannot start a second exit.
        /// </summary>
        private IEnumerator DoLeaveGame()
        {
            leaving = true;

            HidePegs();
            XpFx.gameObject.SetActive(false);

            WinomaticButtonsAnim.SetTrigger("hide");

            if (_millionaireMachineService.JackpotIsEnabled)
            {
                HideWinnerBoard();
                yield return new UnityEngine.WaitForSeconds(0.6f);
            }

            MainCamAnim.SetTrigger("moveOut");
            Jukebox.Inst.PlayMusic("music_subLobby",2f);
            WinomaticBallCounterAnim.Play("display_set02");
            WinomaticStationAnim.SetTrigger("deactivate");
            Jukebox.Inst.PlaySFX("sfx_wom_close");

            yield return new UnityEngine.WaitForSeconds(0.05f);
            // Flattens the priceboard's y scale before deactivating it 0.3 seconds later.
            iTween.ScaleTo(priceboard, iTween.Hash("y", 0.01f, "time", 0.25f));
            yield return new UnityEngine.WaitForSeconds(0.3f);
            priceboard.gameObject.SetActive(false);
            yield return new UnityEngine.WaitForSeconds(0.35f);
            WinomaticStand.SetActive(true);

            yield return new UnityEngine.WaitForSeconds(1.5f);

            ResetXpBar();
            // The ball is parked in the pocket only after the station and XP bar have had time to
            // animate out.
            ReturnWinomaticBallToPocket();
            yield return new UnityEngine.WaitForSeconds(1);

            CheckForSubLobbyToken();

            leaving = false;
        }

        /// <summary>
        /// Instantiates one peg copy at the position of each child of each row under Pegs, but only
        /// while pegsShown is false. Every call, including later ones, replays the slide-in by
        /// pushing PegGrp 0.2 forward and easing it back to z = 0.05.
        /// </summary>
        private void ShowPegs()
        {
            if (Pegs != null)
            {
                if (!pegsShown)
                {
                    pegsShown = true;
                    bumperHeads = new List<BumperHead>(64);
                    // The same list instance is handed to the playback, so bumper heads added
                    // below become visible to it.
                    playback.bumperHeads = bumperHeads;

                    //instantiate them
                    foreach (Transform row in Pegs)
                    {
                        foreach (Transform peg in row)
                        {
                            var newPeg = Instantiate(Peg);
                            var t = newPeg.transform;
                            var p0 = peg.position;
                            t.position = p0;
                            newPeg.SetActive(true); //enabling before parenting means we don't set the activation state of all the components
                            t.SetParent(PegGrp);

                            //initialize colors, find references so we can change them as this is gameplay, not visual feedback
                            var bh = t.Find("bumperHead");

                            // Only pegs with a "bumperHead" child that carries a MeshRenderer are
                            // recorded. The position stored is the source peg's world position.
                            if (bh)
                            {
                                var r = bh.GetComponent<MeshRenderer>();

                                if (r)
                                {
                                    bumperHeads.Add(new BumperHead { r = r, pos = p0 });
                                }
                            }
                        }
                    }
                }

                PegGrp.position += Vector3.forward * 0.2f;
                iTween.MoveTo(PegGrp.gameObject, iTween.Hash("z", 0.05f, "time", 1f, "easetype", iTween.EaseType.easeOutBack));
            }
        }

        /// <summary>
        /// Slides the pegs away to z = 0.2. On completion, iTween calls DestroyPegs by name on this
        /// object, which is the only way DestroyPegs is reached in this class.
        /// </summary>
        private void HidePegs()
        {
            if (PegGrp != null)
            {
                iTween.MoveTo(PegGrp.gameObject,
                        iTween.Hash("z", 0.2f,
                            "time", 0.5f,
                            "easetype", iTween.EaseType.easeInBack,
                            "oncomplete", "DestroyPegs",
                            "oncompletetarget", gameObject));
            }
        }

        /// <summary>
        /// Destroys every peg instance under PegGrp and resets the group's position, so the next
        /// slide-in starts from the origin again.
        /// </summary>
        private void DestroyPegs()
        {
            foreach (Transform t in PegGrp)
            {
                Destroy(t.gameObject);
            }
            PegGrp.position = Vector3.zero;
        }

        private void CheckForSubLobbyToken()
        {
        }

        /// <summary>
        /// Waits until the component is active and enabled before moving the ball. The clock
        /// resumes once the ball sits in the dropper, and the trailing 0.5-second wait delays
        /// callers that yield on this.
        /// </summary>
        private IEnumerator DoAttachWinomaticBallToDropper()
        {
            while (!isActiveAndEnabled)
            {
                yield return null;
            }

            WinomaticBallObj.transform.SetParent(WinomaticDropper, false);
            WinomaticBallObj.transform.localPosition = Vector3.zero;
            WinomaticBallObj.SetActive(true);
            ResumeTimer(); //the ball has been entered, time runs
            yield return new UnityEngine.WaitForSeconds(0.5f);
        }

        /// <summary>
        /// Hides the ball and resets it to local zero under the pocket transform.
        /// </summary>
        private void ReturnWinomaticBallToPocket()
        {
            RalteroLog.LeaveBreadcrumbTrail();
            WinomaticBallObj.SetActive(false);
            WinomaticBallObj.transform.SetParent(WinomaticPocket, false);
            WinomaticBallObj.transform.localPosition = Vector3.zero;
        }
        /// <summary>
        /// Success callback of AttemptDropBall. It records the predicted reward index, which later
        /// decides the jackpot presentation, and arms the reward triggers.
        /// </summary>
        public void DropBall(int predictedRewardIndex)
        {
            RalteroLog.LeaveBreadcrumbTrail();
            RalteroLog.BeginUserFlow(crashAnalyticsFlowDropBall);
            isDropping = true;
            _hudController.Hide();

            Jukebox.Inst.PlaySFX("SFX_CS_ButtonDown");
            // Snaps the ball to the dropper origin, then unparents it while keeping its world
            // position, so the ball starts exactly at the dropper but no longer follows it.
            WinomaticBallObj.transform.SetParent(WinomaticDropper,false);
            WinomaticBallObj.transform.localPosition = Vector3.zero;
            WinomaticBallObj.transform.SetParent(null, true);
            _winningResultIndex = predictedRewardIndex;

            ActivateRewardTriggers(true);

            UpdateWinomaticBallCounter();

            MainCamAnim.SetTrigger("zoomIn");
        }

        /// <summary>
        /// When the user cannot drop, the sub-label shows the machine level instead of the play
        /// prompt. The main counter always shows the remaining tries, for example "x3".
        /// </summary>
        public void UpdateWinomaticBallCounter()
        {
            //Update User's Dropping Count Display
            if (!_millionaireMachineService.UserCanDrop)
            {
                WinomaticChipCounterSubText.text = "Level " + _millionaireMachineModel.MachineLevel;
            }
            else
            {
                WinomaticChipCounterSubText.text = "TAP TO PLAY";
            }
            
            WinomaticChipCounterText.text = "x" + _millionaireMachineService.NumberOfTriesLeft;
        }

        /// <summary>
        /// Does nothing if the bucket is already active. Otherwise it grows the bucket from 0.2 to
        /// full scale over 0.75 seconds and then sends "Spawn" to levelUpJackpotSpawner.
        /// </summary>
        private void ShowBucket()
        {
            RalteroLog.LeaveBreadcrumbTrail();
            if (jackpotBucket.activeSelf)
                return;

            jackpotBucket.SetActive(true);
            jackpotBucket.transform.localScale = Vector3.one * 0.2f;
            iTween.ScaleTo(jackpotBucket, iTween.Hash(
                "scale", Vector3.one, 
                "time", 0.75f, 
                "easetype", iTween.EaseType.easeOutQuad, 
                "oncomplete", "Spawn", 
                "oncompletetarget", levelUpJackpotSpawner
                ));
        }

        /// <summary>
        /// Stops any running toggle before starting a new one, so only one label coroutine is
        /// stored at a time.
        /// </summary>
        private void ToggleLevelLabel()
        {
            StopToggleLevelLabel();
            toggleLevelLabelCoro = StartCoroutine(DoToggleLevelLabel());
        }

        /// <summary>
        /// Alternates the label between the level and "JACKPOT" by flattening its y scale, swapping
        /// the text and scaling it back. With showTime 4 and scaleTime 0.3, one full cycle takes
        /// about 8.62 seconds, and the Idle check runs only between cycles.
        /// </summary>
        private IEnumerator DoToggleLevelLabel()
        {
            var originalScale = MachineLevelText.transform.localScale;

            while (!WinomaticStationAnim.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
            {
                yield return new WaitForSeconds(showTime);
                iTween.ScaleTo(MachineLevelText.gameObject, iTween.Hash("scale", new Vector3(originalScale.x, 0.01f, originalScale.z), "time", scaleTime));
                yield return new WaitForSeconds(scaleTime + .01f);
                // During a level-up the previous level is still shown, so a machine at level 3
                // with JustLeveledUp set reads "Level 2".
                var displayedLevel = _millionaireMachineModel.MachineLevel - (_millionaireMachineModel.JustLeveledUp ? 1 : 0);
                MachineLevelText.text = "Level " + displayedLevel;
                iTween.ScaleTo(MachineLevelText.gameObject, iTween.Hash("scale", originalScale, "time", scaleTime));

                yield return new WaitForSeconds(showTime);
                iTween.ScaleTo(MachineLevelText.gameObject, iTween.Hash("scale", new Vector3(originalScale.x, 0.01f, originalScale.z), "time", scaleTime));
                yield return new WaitForSeconds(scaleTime + .01f);
                MachineLevelText.text = "JACKPOT";
                iTween.ScaleTo(MachineLevelText.gameObject, iTween.Hash("scale", originalScale, "time", scaleTime));
            }
        }

        /// <summary>
        /// Also stops any scale tween on the label, so that a cancelled toggle does not keep
        /// animating.
        /// </summary>
        private void StopToggleLevelLabel()
        {
            if (toggleLevelLabelCoro != null)
            {
                StopCoroutine(toggleLevelLabelCoro);
            }

            toggleLevelLabelCoro = null;

            if (MachineLevelText != null)
            {
                iTween.Stop(MachineLevelText.gameObject);
            }
        }

        private void UpdateProgress()
        {
            StartCoroutine(DoUpdateProgress());
        }

        /// <summary>
        /// Runs after each reward. The buttons stay disabled until PlayAgain or the level-up chain
        /// re-enables them.
        /// </summary>
        private IEnumerator DoUpdateProgress()
        {
            dropButton.EnableButton(false);
            buyButton.EnableButton(false);

            // At max level with no pending level-up, the XP animation is skipped and play resumes
            // immediately.
            if (_millionaireMachineModel.HasReachedMaxLevel && !_millionaireMachineModel.JustLeveledUp) //at max level
            {
                PlayAgain();
                yield break;
            }

            Jukebox.Inst.PlaySFX("sfx_wom_xp");

            UpdateXpBar(true);

            yield return new UnityEngine.WaitForSeconds(1.25f);

            if (_millionaireMachineModel.JustLeveledUp) // if user is at level up state, reset the xp bar and animates the UI.   
            {
                // ShowLevelUp returns once it has queued the notification, so JustLeveledUp is
                // cleared here without waiting for the rest of the level-up chain, which runs from
                // callbacks.
                yield return ShowLevelUp(_millionaireMachineModel.PreviousArtTier);

                _millionaireMachineModel.JustLeveledUp = false;
            }
            else
            {
                isDropping = false;
                PlayAgain();
            }
        }

        /// <summary>
        /// Level 2 and an art-tier change both use "levelupNext". Level 2 also restarts the label
        /// toggle. Staying on the same art tier uses "levelup".
        /// </summary>
        private IEnumerator ShowLevelUp(int previousArtTier)
        {
            if (_millionaireMachineModel.MachineLevel == 2)
            {
                Jukebox.Inst.PlaySFX("sfx_mm_levelUp");
                WinomaticStationAnim.SetTrigger("levelupNext");
                ToggleLevelLabel();
            }
            else if (previousArtTier == _millionaireMachineModel.CurrentMachineConfig.ArtTier)
            {
                Jukebox.Inst.PlaySFX("sfx_mm_levelUp");
                WinomaticStationAnim.SetTrigger("levelup");
            }
            else
            {
                Jukebox.Inst.PlaySFX("sfx_mm_levelUp");
                WinomaticStationAnim.SetTrigger("levelupNext");
            }

            HideWinnerBoard();
            MainCamAnim.SetTrigger("moveOut");

            yield return new UnityEngine.WaitForSeconds(1);

            WinomaticStand.SetActive(true);

            // The chain continues only when the notification's callback runs: bucket and reward
            // claim, then FinishShowLevelUp.
            _notificationsService.ShowNotification(_millionaireMachineModel.MMFTUENotificationKey,
                                                    HostNotificationType.LevelUP, 
                                                    null, 
                                                    () => StartCoroutine(ShowBucketAndClaimLevelUpReward()));
        }

        private IEnumerator ShowBucketAndClaimLevelUpReward()
        {
            if (_millionaireMachineService.JackpotIsEnabled)
                ShowBucket();

            WinomaticLevelText.text = "    " + _millionaireMachineModel.MachineLevel;
            WinomaticLevelUpAnim.Play("show");

            yield return new UnityEngine.WaitForSeconds(1f);

            // FinishShowLevelUp, which resumes play, starts only from the service's callback after
            // the level-up reward is claimed.
            _millionaireMachineService.ClaimLevelUpReward(() => StartCoroutine(FinishShowLevelUp()));
        }

        private IEnumerator FinishShowLevelUp()
        {
            UpdateWinomaticBallCounter();
            WinomaticLevelUpAnim.Play("hide");

            // Passing true spawns an effect on each slot whose reward changed with the new level.
            UpdateWinomaticWinAmounts(true);
            yield return new UnityEngine.WaitForSeconds(1);

            ResetXpBar();

            MainCamAnim.SetTrigger("moveIn");

            yield return new UnityEngine.WaitForSeconds(1.5f);
            WinomaticStand.SetActive(false);

            yield return new UnityEngine.WaitForSeconds(0.5f);
            ShowWinnerBoard();

            PlayAgain();

            // Clears the XP effect's y position before the station plays its finish trigger.
            XpFx.localPosition = new Vector3(XpFx.localPosition.x, 0f, XpFx.localPosition.z);
            WinomaticStationAnim.SetTrigger("finishlevelup");
        }

        /// <summary>
        /// The bar's y scale runs from 0.19 when empty to 1.0 when full, and the effect's y runs
        /// from 0 to 4.5. For example, progress 0.5 gives a scale of 0.595 and an effect y of 2.25.
        /// </summary>
        private void UpdateXpBar(bool playSound = false)
        {
            if (_millionaireMachineModel.HasReachedMaxLevel)
            {
                ResetXpBar();
            }
            else
            {
                //0 would show the previous state so I changed it to 1 if learder has already spiked to full
                float dropPercent = _millionaireMachineModel.LevelProgress;
                // Progress 0 while the effect is still raised means the bar has just filled, so it
                // animates to full rather than back to empty.
                if (dropPercent == 0 && XpFx.localPosition.y != 0)
                    dropPercent = 1;

                XpFx.gameObject.SetActive(true);
                iTween.ScaleTo(XpBar.gameObject, iTween.Hash("y", 0.19f + (0.81f * dropPercent), "time", 1f));
                iTween.MoveTo(XpFx.gameObject, iTween.Hash("y", 4.5f * dropPercent, "time", 1f, "islocal", true));
                if (playSound)
                    Jukebox.Inst.PlaySFX("sfx_wom_xp");
            }
        }

        private void ResetXpBar()
        {
            iTween.ScaleTo(XpBar.gameObject, iTween.Hash("y", 0.19f, "time", 1f));
            iTween.MoveTo(XpFx.gameObject, iTween.Hash("y", 0f, "time", 1f, "islocal", true));
        }

        /// <summary>
        /// Writes each of the nine slot labels vertically, one character per line. For example,
        /// 2,500,000 gives "2.5" then "M", 25,000,000 gives "2", "5", "M", 50,000 gives "5", "0",
        /// "K", and 750 gives "7", "5", "0".
        /// </summary>
        private void UpdateWinomaticWinAmounts(bool fx = false)
        {
            RalteroLog.LeaveBreadcrumbTrail();

            for (int n = 0; n < 9;n++)
            {
                slotsText[n].text = "";
                int reward = _millionaireMachineModel.CurrentMachineConfig.Rewards[RewardIndex(n)];

                string number = reward.ToString();
                int remainingDigits = number.Length;
                if (reward >= 1000000)
                {
                    if (reward < 10000000)
                    {
                        slotsText[n].text += number[0].ToString();

                        // Only the second digit is kept after the point, so 2,560,000 displays as
                        // 2.5M.
                        if (reward % 1000000 > 0)
                        {
                            slotsText[n].text += "." + number[1] + "\n";
                        }
                        else
                        {
                            slotsText[n].text += "\n";
                        }
                    }
                    else
                    {
                        remainingDigits -= 6;
                        for (int i = 0; i < remainingDigits; i++)
                        {
                            slotsText[n].text += number[i] + "\n";
                        }
                    }
                    slotsText[n].text += "M";
                }
                else if (reward >= 10000)
                {
                    remainingDigits -= 3;
                    for (int i = 0; i < remainingDigits; i++)
                    {
                        slotsText[n].text += number[i] + "\n";
                    }

                    slotsText[n].text += "K";
                }
                else
                {
                    for (int i = 0; i < remainingDigits; i++)
                    {
                        slotsText[n].text += number[i];

                        if (i != remainingDigits - 1)
                        {
                            slotsText[n].text += "\n";
                        }
                    }
                }

                // Effects fire only for slots whose value differs from the one stored on the
                // previous call. slotRewards starts at zero, so any non-zero reward counts as
                // changed on the first fx call.
                if (fx && slotRewards[n] != reward)
                {
                    slotsFx[n].Spawn();
                }

                slotRewards[n] = reward;
            }

            if (fx)
            {
                Jukebox.Inst.PlaySFX("sfx_unlockMM");
            }
        }

        /// <summary>
        /// Maps a slot index to the index of its reward
        /// </summary>
        private int RewardIndex(int slotIndex)
        {
            if (slotIndex <= 4)
                return slotIndex;
            if (slotIndex <= 8)
                return 8 - slotIndex;
            return slotIndex - 4;
        }

        public void TurnOffRewardTriggers()
        {
            ActivateRewardTriggers(false);
        }

        /// <summary>
        /// Toggles every reward trigger object. They are armed in DropBall and turned off when the
        /// service requests it.
        /// </summary>
        private void ActivateRewardTriggers(bool value)
        {
            for (int n = 0; n < RewardTriggers.Length; n++)
            {
                RewardTriggers[n].SetActive(value);
            }
        }

        /// <summary>
        /// Slot is 1-based, as the slot - 1 passed below shows. The centre slot 5 plays the jackpot
        /// sounds, odd slots 1, 3, 7 and 9 the big-win sounds, and even slots the normal ones. Any
        /// other value plays no sound but still switches the font.
        /// </summary>
        public void ReturnWinningSlot(int slot)
        {
            switch (slot)
            {
                case 5:
                    Jukebox.Inst.PlaySFX("sfx_mm_winJackpot");
                    Jukebox.Inst.PlaySFX("sfx_applause");
                    break;
                case 1:
                case 3:
                case 7:
                case 9:
                    Jukebox.Inst.PlaySFX("sfx_mm_winBig");
                    Jukebox.Inst.PlaySFX("sfx_applause_big");
                    break;
                case 2:
                case 4:
                case 6:
                case 8:
                    Jukebox.Inst.PlaySFX("sfx_mm_winNormal");
                    Jukebox.Inst.PlaySFX("sfx_applause_norm");
                    break;
            }
            TextSlotContainer.SwitchWinningFont(slot-1, slot == 5 ? 3 : 2.5f);
        }

        /// <summary>
        /// Sets the clock to the service-reported time. StartCoroutine then runs DoStartReward up
        /// to its first yield in the same call, so the clock freezes at exactly that value.
        /// </summary>
        private void OnResultIndexHit(long reward, float time)
        {
            RalteroLog.LeaveBreadcrumbTrail("Result reached");
            this.time = time;
            StartCoroutine(DoStartReward(reward));
        }

        private IEnumerator DoStartReward(long reward)
        {
            RalteroLog.LeaveBreadcrumbTrail("Start Reward");
            PauseTimer();
            yield return DoDisplayRewardResults(reward);
            // Freezes the ball physically. In the jackpot path this runs right after the
            // two-second pause, because that branch does not wait for the celebration.
            WinomaticBallObj.GetComponent<Rigidbody2D>().isKinematic = true; //can't use =false, Unity Physics systems eval order warning baloney
        }

        /// <summary>
        /// After a two-second pause, a jackpot (the predicted index equals JackpotRewardIndex)
        /// shows the reward for 5 seconds after the celebration prefab's CelebrationTime. Any other
        /// result shows it for 1.5 seconds with no initial wait.
        /// </summary>
        private IEnumerator DoDisplayRewardResults(long reward)
        {
            RalteroLog.LeaveBreadcrumbTrail();
            // the big pause
            yield return new WaitForSeconds(2f);
            var rewardTime = 1.5f;

            if (_winningResultIndex == MillionaireMachineService.JackpotRewardIndex) 
            {
                rewardTime = 5f;
                _assetService.InstantiatePrefab(JackpotCelebrationName, celebration => 
                {
                    // If the prefab fails to load or has no celebration component, the reward is
                    // shown without the initial wait.
                    var jackpotCelebration = celebration?.GetComponent<JackpotFXWaitAndShine>();

                    if (jackpotCelebration != null)
                        StartCoroutine(EndDisplayRewardResults(jackpotCelebration.CelebrationTime, reward, rewardTime, true));
                    else
                        StartCoroutine(EndDisplayRewardResults(0f, reward, rewardTime, true));
                });
            }
            else
            {
                yield return EndDisplayRewardResults(0, reward, rewardTime, false);
            }
        }

        /// <summary>
        /// Shows the amount with thousands separators, claims the reward, and then hides it after
        /// rewardTime + 0.5 seconds. For a normal result, 0 + 1.5 + 0.5 + 0.5 gives 2.5 seconds
        /// until UpdateProgress.
        /// </summary>
        private IEnumerator EndDisplayRewardResults(float initialWait, long reward, float rewardTime, bool sendEndJackpotSignal)
        {
            yield return new WaitForSeconds(initialWait);

            WinomaticRewardAmount.text = reward.ToString("N0");
            WinomaticRewardShowAnim.Play("show");

            WinTokens();
            // Cleared right after the claim in WinTokens, so OnDestroy will not claim the same
            // drop a second time.
            isDropping = false;

            yield return new WaitForSeconds(rewardTime+.5f);
            MainCamAnim.SetTrigger("zoomOut");
            WinomaticRewardShowAnim.Play("hide");
            yield return new WaitForSeconds(.5f);

            // Only the jackpot path tells the service that its celebration has ended.
            if (sendEndJackpotSignal)
            {
                _millionaireMachineService.EndJackpotCelebration();
            }

            UpdateProgress();
            RalteroLog.EndUserFlow(crashAnalyticsFlowDropBall);
        }
        
        /// <summary>
        /// Plays the coin burst, brings back the HUD that DropBall hid, and claims the reward at
        /// the ball's current screen position.
        /// </summary>
        public void WinTokens()
        {
            RalteroLog.LeaveBreadcrumbTrail();
            //giveReward
            coins.Burst();
            Jukebox.Inst.PlaySFX("sfx_coinSplash");

            _hudController.Show();

            _millionaireMachineService.ClaimReward(BallViewportPosition());
        }

        /// <summary>
        /// Stops the playback, then hides the ball and re-attaches it to the dropper, re-enabling
        /// both buttons once that finishes.
        /// </summary>
        private void PlayAgain()
        {
            playback.Stop();
            ReturnToGame();
        }

        private void ReturnToGame()
        {
            RalteroLog.LeaveBreadcrumbTrail();
            StartCoroutine(DoReturnToGame());
        }

        private IEnumerator DoReturnToGame()
        {
            WinomaticBallObj.SetActive(false);
            yield return DoAttachWinomaticBallToDropper();
            dropButton.EnableButton();
            buyButton.EnableButton();
        }

        /// <summary>
        /// Starts the exit only when the station is neither deactivating nor mid-transition and no
        /// exit is already running.
        /// </summary>
        public void DebugLeaveGame()
        {
            if (!WinomaticStationAnim.GetCurrentAnimatorStateInfo(0).IsTag("deactivate") && !WinomaticStationAnim.IsInTransition(0) && !leaving)
            {
                playback.Stop();
                LeaveGame();
            }
        }

        /// <summary>
        /// Restarts only from a settled Idle state while no entry sequence is in progress.
        /// </summary>
        public void DebugBegin()
        {
            if (WinomaticStationAnim.GetCurrentAnimatorStateInfo(0).IsName("Idle") && !WinomaticStationAnim.IsInTransition(0) && !starting)
            {
                //reset the triggers to deal with rapid toggling
                string[] mainCamTriggers ={
                "moveIn",
                "moveOut",
                "zoomIn",
                "zoomOut"
                };

                string[] stationTriggers ={
                    "activatelvl1",
                    "activatelvl2",
                    "activatelvl3",
                    "activatelvl4",
                    "deactivate",
                    "levelup",
                    "levelupNext"
                };

                // Clears any triggers left pending by rapid toggling, so that stale camera or
                // station triggers do not fire during the new entry.
                foreach (string t in mainCamTriggers)
                {
                    MainCamAnim.ResetTrigger(t);
                }

                foreach (string t in stationTriggers)
                {
                    WinomaticStationAnim.ResetTrigger(t);
                }

                Begin();
            }
        }

        /// <summary>
        /// Has the event-handler signature but ignores its arguments. It does nothing when
        /// WinomaticPopups.Inst is null.
        /// </summary>
        public void ShowHelp(object sender, EventArgs e)
        {
            if (WinomaticPopups.Inst != null)
            {
                WinomaticPopups.Inst.ShowHelp();
            }
        }


        /// <summary>
        /// Disables both buttons while a drop is attempted. On success the service calls DropBall,
        /// and the failure callback re-enables the buttons. A user who cannot drop is sent to the
        /// purchase flow instead.
        /// </summary>
        private void OnDropButtonClicked()
        {
            if (_millionaireMachineService.UserCanDrop)
            {
                dropButton.EnableButton(false);
                buyButton.EnableButton(false);
                                
                _millionaireMachineService.AttemptDropBall(DropBall,
                        ()=> {
                            dropButton.EnableButton();
                            buyButton.EnableButton();
                        }
                    );
            }
            else
            {
                OnBuyButtonClicked();
            }
        }

        /// <summary>
        /// Both buttons stay disabled until the purchase callback refreshes the counter and
        /// re-enables them.
        /// </summary>
        private void OnBuyButtonClicked()
        {
            buyButton.EnableButton(false);
            dropButton.EnableButton(false);

            _millionaireMachineService.PurchaseMedallion( ()=> {
                UpdateWinomaticBallCounter();
                buyButton.EnableButton();
                dropButton.EnableButton();
            });
        }

        /// <summary>
        /// Viewport coordinates run from 0 to 1 across MainCam's view. This is the position passed
        /// to every ClaimReward call.
        /// </summary>
        private Vector2 BallViewportPosition()
        {
            return MainCam.WorldToViewportPoint(WinomaticBallObj.transform.position);
        }
        
        public GameObject WinomaticBallObj;
        public MMSlotVFX TextSlotContainer;
        /// <summary>
        /// Armed by DropBall and disabled through TurnOffRewardTriggers.
        /// </summary>
        public GameObject[] RewardTriggers;

        public Camera MainCam;
        public Animator MainCamAnim;
        public Animator WinomaticStationAnim;
        public Animator WinomaticRewardShowAnim;
        public Animator WinomaticBallCounterAnim;
        public Animator WinomaticLevelUpAnim;
        public Animator WinomaticWinnerboardAnim;
        public Animator WinomaticButtonsAnim;

        public MachineButton dropButton;
        public MachineButton buyButton;
        public WinomaticCoins coins;

        public Text WinomaticChipCounterText;
        public Text WinomaticChipCounterSubText;
        public Text WinomaticRewardAmount;
        public Text WinomaticLevelText;

        public Text MachineLevelText;

        public TMP_Text PreviousWinnerNameText;
        public TMP_Text PreviousWinnerAmountText;
        public TMP_Text PreviousWinnerTimeText;

        /// <summary>
        /// UpdateWinomaticWinAmounts indexes slots 0 to 8, so slotsText and slotsFx need at least
        /// nine entries, matching slotRewards.
        /// </summary>
        public Text[] slotsText;
        /// <summary>
        /// Rewards shown on the previous update, used to detect which slots changed for the fx
        /// effect.
        /// </summary>
        private int[] slotRewards = new int[9];
        public Spawner[] slotsFx;

        public Transform WinomaticPocket;
        public Transform WinomaticDropper;
        public GameObject Peg;
        public Transform Pegs;
        public Transform PegGrp;
        public Transform XpBar;
        public Transform XpFx;

        public GameObject WinomaticStand;
        public GameObject priceboard;
        public string tutorialName;
        public GameObject jackpotBucket;
        public GameObject levelUpJackpotSpawner;
        
        public string JackpotCelebrationName;

        //Winomatic
        public WinomaticPlayback playback;
        
        /// <summary>
        /// Notification keys for the first-entry message when two medallions or one medallion are
        /// granted.
        /// </summary>
        [SerializeField] private string HostKeyMMFirstEntry = "mm_first_entry";
        [SerializeField] private string HostKeyMMFirstEntryOneMedallion = "mm_first_entry_single_medallion";

        /// <summary>
        /// True from DropBall until the reward is claimed in EndDisplayRewardResults. While it is
        /// true, OnDestroy claims the reward itself.
        /// </summary>
        [NonSerialized]
        public bool isDropping = false;
        
        [NonSerialized]
        public bool starting;
        
        /// <summary>
        /// Timing, in seconds, for the level label toggle: scaleTime for each flatten or restore,
        /// and showTime for how long each text stays visible.
        /// </summary>
        float scaleTime = .30f;
        float showTime = 4f;
        /// <summary>
        /// Either a frozen clock value or an offset from Time.time, depending on timerRunning.
        /// </summary>
        float timerBase;
        bool timerRunning;

        // Services
        IMillionaireMachineModel _millionaireMachineModel;
        IMillionaireMachineService _millionaireMachineService;
        IHudController _hudController;
        IAssetLoadingService _assetService;
        IPopupService _popupService;
        IUIIrisService _irisService;
        IHostNotificationsService _notificationsService;
        IGrandUser _user;
        SignalBus _signalBus;

        private CrashAnalyticsFlow crashAnalyticsFlowDropBall;
        private CrashAnalyticsFlow crashAnalyticsFlowMain;

        /// <summary>
        /// Index predicted for the current drop, compared against the jackpot index. It stays at -1
        /// until the first drop.
        /// </summary>
        private int _winningResultIndex = -1;
        private bool leaving;
        /// <summary>
        /// Set on the first ShowPegs call. After that, ShowPegs only animates and does not
        /// instantiate.
        /// </summary>
        private bool pegsShown;
        
        /// <summary>
        /// Renderer and world position of one instantiated peg head. The list is shared with the
        /// playback through its bumperHeads field.
        /// </summary>
        public class BumperHead
        {
            public Vector3 pos;
            public MeshRenderer r;
        }

        private List<BumperHead> bumperHeads;
        /// <summary>
        /// The running label-toggle coroutine, or null. ToggleLevelLabel and StopToggleLevelLabel
        /// keep at most one alive.
        /// </summary>
        private Coroutine toggleLevelLabelCoro;
    }
}
