/*
 * Base presenter that links one game's progressive jackpot to the jackpot service and the signal
 * bus. The constructor subscribes only to the ticker init signal. Initialize then either reports
 * the service as down, or subscribes to status, timeout, win, celebration and display signals
 * filtered by this game's id, and for most of them by its tier. Subclasses override the empty
 * Handle methods and JackpotTier. GetDisplayValue keeps _lastValue so that an award can be shown
 * climbing from the last known value. Dispose ends every subscription collected in _disposables.
 */
using Raltero.Common.Utils;
using Raltero.Services.ProgressiveJackpot;
using Raltero.Services.UserService;
using Raltero.Slots.Bets;
using Raltero.Slots.Services.SpinService;
using System;
using UniRx;
using Zenject;

namespace Raltero.Slots.ProgressiveJackpot {
    public abstract class JackpotPresenterBase : IDisposable {
        protected string GameID {
            get {
                return _remoteConfigVO.GameId;
            }
        }

        /// <summary>
        /// Subclasses override this to follow a different tier. Status, local win, eligibility and
        /// value lookups all filter or query by it.
        /// </summary>
        protected virtual string JackpotTier {
            get {
                return "default";
            }
        }

        protected long LastValue {
            get {
                return _lastValue;
            }
        }

        private readonly IProgressiveJackpotService _jackpotService;
        protected readonly SignalBus _signalBus;
        protected readonly IUserModel _user;
        protected readonly RemoteConfigVO _remoteConfigVO;
        protected readonly IBetModel _betModel;

        /// <summary>
        /// Last jackpot value read from the service or set from an award. GetDisplayValue uses it
        /// as the start point of the estimate.
        /// </summary>
        private long _lastValue = 0;

        private CompositeDisposable _disposables = new CompositeDisposable();

        public JackpotPresenterBase(
            IProgressiveJackpotService jackpotService,
            SignalBus signalBus,
            IUserModel user,
            RemoteConfigVO remoteConfigVO,
            IBetModel betModel
        ) {
            _jackpotService = jackpotService;
            _signalBus = signalBus;
            _user = user;
            _remoteConfigVO = remoteConfigVO;
            _betModel = betModel;

            // Each init signal runs Initialize again and adds another set of subscriptions.
            _signalBus.GetStream<JackpotTickerInitSignal>()
                .Subscribe(Initialize)
                .AddTo(_disposables);
        }

        protected virtual void Initialize(JackpotTickerInitSignal initSignal) {
            // Registered before the availability checks, so bet changes reach the service even
            // when the service is down or the jackpot is unavailable. The handler is not part of
            // _disposables, so Dispose leaves it attached.
            _betModel.Updated += () => _jackpotService.SetBet(GameID, (long)_betModel.CurrentTotalBet);

            // When the service is down, no jackpot signal streams are subscribed, and the handler
            // gets a null signal. When the jackpot is neither down nor available, only the bet
            // handler is registered.
            if (_jackpotService.IsServiceDown) {
                HandleServiceDownEvent();
            }
            else if (_jackpotService.IsJackpotAvailable(GameID)) {
                _signalBus.GetStream<ProgressiveJackpotStatusSignal>()
                    .Where(s => s.GameID == GameID && s.Tier == JackpotTier)
                    .Subscribe(HandleJackpotStatusEvent)
                    .AddTo(_disposables);

                _signalBus.GetStream<ProgressiveJackpotTimeoutSignal>()
                    .Where(s => s.GameID == GameID && s.Type == ProgressiveJackpotTimeoutSignal.TimeoutType.Warning)
                    .Subscribe(HandleTimeoutWarningEvent)
                    .AddTo(_disposables);

                // Stop timeouts go to the same handler as a down service at init, here with a
                // non-null signal.
                _signalBus.GetStream<ProgressiveJackpotTimeoutSignal>()
                    .Where(s => s.GameID == GameID && s.Type == ProgressiveJackpotTimeoutSignal.TimeoutType.Stop)
                    .Subscribe(HandleServiceDownEvent)
                    .AddTo(_disposables);

                _signalBus.GetStream<ProgressiveJackpotLocalWinSignal>()
                    .Where(s => s.GameID == GameID && s.Tier == JackpotTier)
                    .Subscribe(HandleLocalWinEvent)
                    .AddTo(_disposables);

            // Celebration and display signals are filtered by game id only, so every tier of this
            // game receives them.
            _signalBus.GetStream<ProgressiveJackpotCelebrationSignal>()
                    .Where(s => s.GameID == GameID && s.Action == ProgressiveJackpotCelebrationSignal.CelebrationAction.StartCelebration)
                    .Subscribe(HandleLocalCelebrationEvent)
                    .AddTo(_disposables);

                _signalBus.GetStream<ProgressiveJackpotCelebrationSignal>()
                    .Where(s => s.GameID == GameID && s.Action == ProgressiveJackpotCelebrationSignal.CelebrationAction.EndCelebration)
                    .Subscribe(HandleEndLocalCelebrationEvent)
                    .AddTo(_disposables);

                _signalBus.GetStream<SetJackpotDisplayToWinAmountSignal>()
                    .Where(
                        s => s.GameID == GameID
                    )
                    .Subscribe(HandleSetJackpotDisplayToWinAmountEvent)
                    .AddTo(_disposables);

                // Sends the current bet once, so the service knows it before any Updated event
                // fires.
                _jackpotService.SetBet(GameID, (long)_betModel.CurrentTotalBet);
            }
        }

        protected bool IsJackpotAvailable() {
            return _jackpotService.IsJackpotAvailable(GameID);
        }

        protected bool IsJackpotServiceDown() {
            return _jackpotService.IsServiceDown;
        }

        protected bool IsBetEligibleForJackpot() {
            return _jackpotService.IsElegible(GameID, JackpotTier);
        }

        protected long GetMinimumJackpotBet() {
            return _jackpotService.GetMinimumBet(GameID, JackpotTier);
        }

        protected long GetJackpotBaseValue() {
            return _jackpotService.GetJackpotBaseValue(GameID, JackpotTier);
        }

        protected long GetJackpotValue() {
            return _jackpotService.GetJackpotValue(GameID, JackpotTier);
        }

        protected DateTime GetJackpotInitializationDate() {
            return _jackpotService.GetJackpotInitializationDate(GameID, JackpotTier);
        }

        protected virtual void HandleTimeoutWarningEvent(ProgressiveJackpotTimeoutSignal signal) { }

        /// <summary>
        /// The default null lets Initialize call this directly when there is no timeout signal.
        /// </summary>
        protected virtual void HandleServiceDownEvent(ProgressiveJackpotTimeoutSignal signal = null) { }

        protected virtual void HandleJackpotStatusEvent(ProgressiveJackpotStatusSignal signal) { }

        protected virtual void HandleLocalWinEvent(ProgressiveJackpotLocalWinSignal signal) { }
        
        protected virtual void HandleLocalCelebrationEvent(ProgressiveJackpotCelebrationSignal signal) { }
        
        protected virtual void HandleEndLocalCelebrationEvent(ProgressiveJackpotCelebrationSignal signal) { }

        protected virtual void HandleSetJackpotDisplayToWinAmountEvent(SetJackpotDisplayToWinAmountSignal signal) { }

        /// <summary>
        /// With an award, shows the smaller of the award and an estimate that grows from _lastValue
        /// at the service increment per elapsed millisecond. For example, _lastValue 1000,
        /// increment 2 and 300 ms since the award give 1600, so an award of 1500 shows 1500. After
        /// 100 ms the estimate is 1200, so 1200 is shown. The cast truncates the fractional part.
        /// </summary>
        protected string GetDisplayValue(long _awardValue, DateTime _awardReceivedDate) {      
            long finalValue = 0;

            if (_awardValue != 0) {
                finalValue = _awardValue;
                Int64 estimatedValue = (Int64)(_lastValue + _jackpotService.GetIncrement(GameID, JackpotTier) * (DateTime.Now - _awardReceivedDate).TotalMilliseconds);
                finalValue = _awardValue <= estimatedValue ? _awardValue : estimatedValue;
            } else {
                // With a zero award, the live service value is shown and stored as the new
                // _lastValue start point.
                finalValue = _jackpotService.GetJackpotValue(GameID, JackpotTier);
                _lastValue = finalValue;
            }         

            return FormattingTools.FormatCoins(finalValue);
        }

        /// <summary>
        /// Lets subclasses set the start point of the GetDisplayValue estimate directly.
        /// </summary>
        protected void SetLastValueToAward(long awardValue) {
            _lastValue = awardValue;
        }

        /// <summary>
        /// Disposing the composite ends the init subscription too, so later init signals are
        /// ignored.
        /// </summary>
        public virtual void Dispose() {
            _disposables.Dispose();
        }
    }
}
