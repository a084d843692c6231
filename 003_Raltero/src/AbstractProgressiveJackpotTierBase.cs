/*
 * Holds one jackpot tier's state. Configured values are set at construction, and each poll reply
 * then overwrites the start date and last feed. Each reply also raises a status signal carrying
 * the tier, feed, start date, check time and last winner, which display presenters filter by game
 * and tier. Subclasses compute the live and base values.
 */
using System;
using Raltero.Services.ProgressiveJackpot;
using UniRx;
using Zenject;

public abstract class AbstractProgressiveJackpotTierBase
{
    protected IProgressiveJackpotService _service;
    protected SignalBus _signalBus;
    protected ProgressiveJackpotTierConfigModel _configuration;
    protected DateTime _lastDateChecked;
    protected DateTime _startDate;
    protected long _lastFeed;
    protected string _gameID;
    protected bool _disconnected = false;

    protected const long ServerDelay = 5000;
        
    public abstract long GetValue(long bet);
    public abstract long GetBaseValue();

    public AbstractProgressiveJackpotTierBase(string gameID, ProgressiveJackpotTierConfigModel configuration, IProgressiveJackpotService service, SignalBus signalBus)
    {
        // Local time of the last refresh. It is reset here, by Claim and by each poll reply.
        _lastDateChecked = DateTime.Now;
        _configuration = configuration;
        _startDate = _configuration.StartDate;
        _lastFeed = _configuration.LastFeed;
        _service = service;
        _signalBus = signalBus;
        _gameID = gameID;
    }

    public string Tier => _configuration.Tier;
    public long MinimumBet => _configuration.MinimumBet;
    public DateTime StartDate => _startDate;

    public DateTime InitializationDate => _configuration.CurrentDate;
    public double Increment => _configuration.FeedRate;

    /// <summary>
    /// Goes back to the configured start date and a zero feed, and restarts the check time.
    /// </summary>
    public void Claim(DateTime claimDate)
    {
        _startDate = _configuration.StartDate;
        _lastDateChecked = DateTime.Now;
        _lastFeed = 0;
    }

    /// <summary>
    /// A bet equal to MinimumBet qualifies.
    /// </summary>
    public bool IsElegible(long bet) => _configuration.MinimumBet <= bet;
    public long GetSeedValue() => _configuration.Seed;

    public void ProcessDisconnection()
    {
        _disconnected = true;
    }

    public void ProcessPollResult(ProgressiveJackpotTierStatusModel state)
    {
        _disconnected = false;
        _lastDateChecked = DateTime.Now;
        _lastFeed = state.LastFeed;
        _startDate = state.StartDate;
            
        string winnerName = null;
        DateTime winnerDate = DateTime.Now;
        long winnerAmount = 0;

        // With no winner, the signal carries a null name, amount 0 and the current time as the
        // winner date. Presenters skip a winner with an empty or null name.
        if (state.LastWinner != null)
        {
            winnerName = state.LastWinner.Name;
            winnerDate = state.LastWinner.Date;
            winnerAmount = state.LastWinner.Amount;
        }

        _signalBus.Fire(new ProgressiveJackpotStatusSignal(_gameID, _configuration.Tier, state.LastFeed, state.StartDate, DateTime.Now, winnerName, winnerAmount, winnerDate));
    }
}
