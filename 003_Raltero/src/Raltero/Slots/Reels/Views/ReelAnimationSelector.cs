/*
 * Runs one reel's spin animation through a Stateless state machine that goes from idle to speeding
 * up, spinning, slowing down, bouncing back and back to idle. Each phase has its own ticker. When
 * a ticker completes, it stores its leftover frame time and fires the next trigger, and the next
 * state's entry handler starts its ticker and feeds it that leftover time. Tick forwards frame
 * time to whichever ticker is active. StartSpin, StopSpin and QuickStopSpin set flags that the
 * entry handlers also read, so a request made before its phase begins still applies.
 */
using Raltero.Slots.Logging;
using Raltero.Slots.Reels.Data;
using Raltero.Slots.Reels.Views.Tickers;
using Stateless;
using System;

namespace Raltero.Slots.Reels.Views
{
    public class ReelAnimationSelector : IDisposable
    {
        private enum Trigger
        {
            START_SPIN,
            SWITCH_TO_FULL_SPEED,
            STOP_SPIN,
            BOUNCE_BACK,
            WAIT_FOR_SPIN
        }

        private enum State
        {
            IDLE,
            SPEEDING_UP,
            SPINNING,
            SLOWING_DOWN,
            BOUNCING_BACK
        }
        public event Action SpinCompleted;
        public event Action BounceBackStarted;
        public event Action SlowDownStarted;
        /// <summary>
        /// Set by StopSpin and read when the spinning state is entered, so a stop asked for during
        /// speed-up takes effect as soon as spinning starts.
        /// </summary>
        private bool stopRequested;
        /// <summary>
        /// Leftover seconds from the last finished ticker, used as the first tick of the next
        /// phase.
        /// </summary>
        private float remainderSeconds;
        private IReelSpinAnimationConfig config;
        private StateMachine<State, Trigger> fsm;
        private Action<float> movementTickFunction;
        private Action<float> selectedTickAction;
        private bool quickStopRequested;
        /// <summary>
        /// Maps config.SlowDownSeconds to the slow-down length actually used, each time slowing
        /// down begins.
        /// </summary>
        private Func<float, float> stopSetUp;
        private ReelSpeedUpTicker speedUpTicker;
        private ReelSlowDownTicker slowDownTicker;
        private ReelSpinningTicker spinningTicker;
        private ReelBounceBackTicker bounceBackTicker;

        /// <summary>
        /// Must be called before StartSpin, because the entry handlers pass config to the tickers
        /// and read SlowDownSeconds from it.
        /// </summary>
        public void SetAnimationConfig(IReelSpinAnimationConfig config)
        {
            this.config = config;
            this.speedUpTicker.SetReelAnimationConfig(config);
            this.slowDownTicker.SetReelAnimationConfig(config);
            this.spinningTicker.SetReelAnimationConfig(config);
            this.bounceBackTicker.SetReelAnimationConfig(config);
        }

        public ReelAnimationSelector(Action<float> movementTickFunction, Func<float, float> StopSetUp)
        {
            this.movementTickFunction = movementTickFunction;
            this.stopSetUp = StopSetUp;

            SetupFsm();
            SetupTickers();
            quickStopRequested = false;
        }

        private void SetupFsm()
        {
            this.fsm = new StateMachine<State, Trigger>(State.IDLE);
            // A no-op handler replaces Stateless's default exception, so for example a START_SPIN
            // during a spin, or a trigger fired in the wrong state, is ignored.
            fsm.OnUnhandledTrigger((state, trigger) => {

            });

            // Entering IDLE clears the tick action and raises SpinCompleted; Stateless does not
            // enter the initial state, so nothing fires on construction.
            fsm.Configure(State.IDLE)
                .Permit(Trigger.START_SPIN, State.SPEEDING_UP)
                .OnEntry(SetUpIdleState)
                .OnEntry(TriggerSpinCompleted);

            fsm.Configure(State.SPEEDING_UP)
                .Permit(Trigger.SWITCH_TO_FULL_SPEED, State.SPINNING)
                .OnEntry(SetUpSpeedUpState);
                
            fsm.Configure(State.SPINNING)
                .Permit(Trigger.STOP_SPIN, State.SLOWING_DOWN)
                .OnEntry(SetUpSpinningState);

            fsm.Configure(State.SLOWING_DOWN)
                .Permit(Trigger.BOUNCE_BACK, State.BOUNCING_BACK)
                .OnEntry(SetUpSlowDownState);

            fsm.Configure(State.BOUNCING_BACK)
                .Permit(Trigger.WAIT_FOR_SPIN, State.IDLE)
                .OnEntry(SetUpBounceBackState);
        }

        /// <summary>
        /// Handlers run in subscription order, so the remainder is stored before the next trigger's
        /// entry handler reads it; the bounce-back ticker stores no remainder.
        /// </summary>
        public void SetupTickers()
        {
            speedUpTicker = new ReelSpeedUpTicker(movementTickFunction);
            speedUpTicker.Completed += SetDeltaTimeRemainder;
            speedUpTicker.Completed += (float t)=> fsm.Fire(Trigger.SWITCH_TO_FULL_SPEED);

            spinningTicker = new ReelSpinningTicker(movementTickFunction);
            spinningTicker.Completed += SetDeltaTimeRemainder;
            spinningTicker.Completed += (float t) => fsm.Fire(Trigger.STOP_SPIN);

            slowDownTicker = new ReelSlowDownTicker(movementTickFunction);
            slowDownTicker.Completed += SetDeltaTimeRemainder;
            slowDownTicker.Completed += (float t) => fsm.Fire(Trigger.BOUNCE_BACK);

            bounceBackTicker = new ReelBounceBackTicker(movementTickFunction);
            bounceBackTicker.Completed += (float t) => fsm.Fire(Trigger.WAIT_FOR_SPIN);
        }

        private void SetDeltaTimeRemainder(float remainderSeconds)
        {
            this.remainderSeconds = remainderSeconds;
        }

        public void StartSpin()
        {
            stopRequested = false;
            fsm.Fire(Trigger.START_SPIN);
            
        }

        /// <summary>
        /// Outside SPINNING only the flag is set, and SetUpSpinningState applies it later.
        /// </summary>
        public void StopSpin()
        {
            stopRequested = true;
            if (fsm.State == State.SPINNING)
                spinningTicker.Stop();
        }

        /// <summary>
        /// In IDLE the request is ignored; in slow-down or bounce-back only the flag is kept, and
        /// it is cleared when the reel returns to IDLE.
        /// </summary>
        public void QuickStopSpin()
        {
            switch (fsm.State)
            {
                case State.IDLE: break;
                case State.SPEEDING_UP: quickStopRequested = true; speedUpTicker.QuickStop(); break;
                case State.SPINNING: quickStopRequested = true; spinningTicker.QuickStop(config); break;
                default: quickStopRequested = true; break;
            }
        }
        public void Tick(float deltaSeconds)
        {
            
            // Zero or negative deltas are skipped, and nothing ticks while idle because the action
            // is null.
            if (deltaSeconds > 0 && selectedTickAction != null)
            {
                selectedTickAction(deltaSeconds);
            }
        }

        #region states handling
        private void SetUpIdleState()
        {
            selectedTickAction = null;
        }

        private bool IsStillState(State state)
        {
            return state == fsm.State;
        }

        /// <summary>
        /// If the ticker completes inside Start or QuickStop, its handler fires the next trigger
        /// before this returns; IsStillState stops this older tick action from replacing the newer
        /// state's action.
        /// </summary>
        private void SetUpSpeedUpState()
        {
            speedUpTicker.Start(config);
            if (quickStopRequested)
                speedUpTicker.QuickStop();

            if (IsStillState(State.SPEEDING_UP))
                SetTickMethod(speedUpTicker.Tick);
        }

        private void SetUpSpinningState()
        {
            spinningTicker.Start(config);
            // A normal stop takes precedence over a quick stop when both were requested.
            if (stopRequested)
                spinningTicker.Stop();
            else if (quickStopRequested)
                spinningTicker.QuickStop(config);

            if (IsStillState(State.SPINNING))
                SetTickMethod(this.spinningTicker.Tick);
        }

        private void SetUpSlowDownState()
        {
            // stopSetUp can reshape the slow-down time for each stop before the ticker receives
            // it.
            var seconds = stopSetUp(config.SlowDownSeconds);
            slowDownTicker.Start(seconds, config);

            SetTickMethod(slowDownTicker.Tick);
            SlowDownStarted?.Invoke();
        }

        private void SetUpBounceBackState()
        {
            // Listeners are told before the ticker starts, so they run before the first bounce
            // movement.
            BounceBackStarted?.Invoke();
            bounceBackTicker.Start(config);
            SetTickMethod(bounceBackTicker.Tick);
        }

        /// <summary>
        /// The new action is stored, then ticked at once with the carried remainder, for example a
        /// 0.004 s overshoot from the previous phase, so that time still moves the reel.
        /// </summary>
        private void SetTickMethod(Action<float> selectedTickAction)
        {
            this.selectedTickAction = selectedTickAction;
            selectedTickAction(remainderSeconds);
        }
        #endregion

        public void TriggerSpinCompleted()
        {
            // Resetting the quick-stop flag here keeps it from carrying into the next spin;
            // stopRequested is reset in StartSpin instead.
            quickStopRequested = false;
            SpinCompleted?.Invoke();
        }

        /// <summary>
        /// Drops listeners and disposes the tickers; fsm is nulled, so the selector can't be used
        /// afterwards.
        /// </summary>
        public void Dispose()
        {
            this.stopSetUp = null;
            this.SpinCompleted = null;
            this.BounceBackStarted = null;
            this.SlowDownStarted = null;
            this.speedUpTicker?.Dispose();

            this.spinningTicker?.Dispose();
            this.spinningTicker?.Dispose();
            this.slowDownTicker?.Dispose();
            this.bounceBackTicker?.Dispose();
            

            this.fsm = null;
        }
    }
}
