/*
 * Keeps one game's progressive jackpot tiers in step with a remote service. After injection the
 * subclass builds the tiers, then two timers start: one polls the service every _pollFrequency
 * seconds, and one ticks each second to count the time since the last good reply. A non-null poll
 * reply resets that count and is passed to each tier by its key. A long silence fires a warning
 * signal and then a stop signal. Per-tier queries take the tier key and use the bet last passed to
 * SetBet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raltero.Services.ProgressiveJackpot;
using UniRx;
using Zenject;

public abstract class AbstractProgressiveJackpotBase
{
    protected ProgressiveJackpotConfigModel _config;
    protected long _lastBet;
    protected string _gameID;
    protected IProgressiveJackpotService _jackpotService;
    protected SignalBus _signalBus;
    protected DiContainer _container;
    /// <summary>
    /// Keyed by tier name and filled by InitializeTiers. Every lookup below uses the indexer, so an
    /// unknown key throws KeyNotFoundException.
    /// </summary>
    protected Dictionary<string, AbstractProgressiveJackpotTierBase> _tiers = new Dictionary<string, AbstractProgressiveJackpotTierBase>();

    private int _pollFrequency;

    private IDisposable _updater;

    private IDisposable _disconnectionTimer;

    /// <summary>
    /// Counts one-second ticks since the last non-null poll reply. It is compared against the
    /// service's WarningTimeout and StopTimeout.
    /// </summary>
    private int _timeSinceLastUpdate = 0;
    private bool _warningSend = false;
    private bool _stopSend = false;
    private const int DisconnectionInterval = 1;
        
    protected abstract void InitializeTiers();

    public AbstractProgressiveJackpotBase(ProgressiveJackpotConfigModel configuration, int pollFrequency, IProgressiveJackpotService jackpotService, SignalBus signalBus, DiContainer container)
    {
        _config = configuration;
        _jackpotService = jackpotService;
        _signalBus = signalBus;
        _container = container;
        _pollFrequency = pollFrequency;
    }

    /// <summary>
    /// Zenject calls this after construction. The tiers are built before the timers start so that
    /// the first poll reply finds them. Observable.Interval first emits after one full period, so
    /// the first poll comes _pollFrequency seconds in.
    /// </summary>
    [Inject]
    private void Initialize()
    {
        InitializeTiers();
        
        _updater = Observable.Interval(TimeSpan.FromSeconds(_pollFrequency)).Subscribe(x=> { PollJackpotStatus();});
        _disconnectionTimer = Observable.Interval(TimeSpan.FromSeconds(DisconnectionInterval)).Subscribe(x => { CheckDisconnection(); });
    }

    public void Dispose()
    {
        _updater.Dispose();
        _disconnectionTimer.Dispose();
    }
    
    public IList<string> Tiers => _tiers.Keys.ToList();

    public string GameID => _config.GameID;

    public void SetBet(long bet)
    {
        _lastBet = bet;
    }

    public long CurrentBet => _lastBet;

    public bool IsElegible(string tier) => _tiers[tier].IsElegible(_lastBet);
    public long GetBaseValue(string tier) => _tiers[tier].GetBaseValue();
    public long GetValue(string tier) => _tiers[tier].GetValue(_lastBet);
    public long GetSeedValue(string tier) => _tiers[tier].GetSeedValue();

    private void CheckDisconnection()
    {
        _timeSinceLastUpdate++;

        // Stop is tested first and the two branches exclude each other, so in a tick that sends
        // stop the warning branch is skipped. Example: with WarningTimeout 10 and StopTimeout 30,
        // the warning goes out on tick 10 and stop on tick 30. Each is sent once until a reply
        // clears the flags.
        if (_timeSinceLastUpdate >= _jackpotService.StopTimeout && !_stopSend)
        {
            _signalBus.Fire(new ProgressiveJackpotTimeoutSignal(_config.GameID, ProgressiveJackpotTimeoutSignal.TimeoutType.Stop));
            _stopSend = true;
        }
        else if (_timeSinceLastUpdate >= _jackpotService.WarningTimeout && !_warningSend)
        {
            _signalBus.Fire(new ProgressiveJackpotTimeoutSignal(_config.GameID, ProgressiveJackpotTimeoutSignal.TimeoutType.Warning));
            _warningSend = true;

            // Tiers are marked disconnected only when the warning goes out. Their
            // ProcessPollResult clears the mark.
            foreach (AbstractProgressiveJackpotTierBase tier in _tiers.Values)
            {
                tier.ProcessDisconnection();
            }
        }
    }

    public void PollJackpotStatus()
    {
        _jackpotService.GetJackpotStatus(_config.GameID, OnJackpotStatusCallback);
    }
        
    private void OnJackpotStatusCallback(ProgressiveJackpotStatusModel result)
    {
        // A null reply leaves the tick count running, so the timeouts keep advancing.
        if (result == null)
            return;

        // The recover signal is sent only after a stop, not after a warning alone.
        if (_stopSend)
            _signalBus.Fire(new ProgressiveJackpotTimeoutRecoverSignal());

        _timeSinceLastUpdate = 0;
        _warningSend = false;
        _stopSend = false;
            
        foreach (ProgressiveJackpotTierStatusModel tier in result.TierStatus)
        {
            _tiers[tier.Tier].ProcessPollResult(tier);
        }
    }

    public long GetMinimumBet(string tier) => _tiers[tier].MinimumBet;
    public DateTime GetStartDate(string tier) => _tiers[tier].StartDate;
    public DateTime GetInitializationDate(string tier) => _tiers[tier].InitializationDate;
    public void Claim(string tier, DateTime claimDate)
    {
        _tiers[tier].Claim(claimDate);
    }
    public double GetIncrement(string tier)
    {
        return _tiers[tier].Increment;
    }
}
