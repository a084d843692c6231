/*
 * Starts the prize envelope bonus from the parsed list of envelope prizes. Each prize becomes an
 * entry with an image index from its bet multiple and a tier index from the current coin value.
 * The first value appearing exactly three times is marked as the winning combination. The outro
 * popup receives the first winning entry, and the presenter gets the entries with Complete as its
 * callback, so the task stays open until the win tweens end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Games.ScriptsOnly.Scripts.Features.BonusOutroPopup;
using Games.ScriptsOnly.Scripts.Services.Providers;
using Raltero.Slots.Bets;
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Services.Providers;
using Raltero.Slots.Sequences;

namespace Games.ScriptsOnly.Scripts.Features.PrizeEnvelopes
{
    [SPKTask("StartPrizeEnvelopes")]
    public class StartPrizeEnvelopesTask : AbstractTask
    {
        private IPriceEnvelopesPresenter _presenter;
        private IBonusOutroPopupExecutor _bonusOutroPopupExecutor;
        private IWofVegasGameSpecificValuesParser _wofVegasGameSpecificValuesParser;
        private IBetModel _betModel;
        private PrizeEnvelopesConfiguration _prizeEnvelopesConfiguration;


        public StartPrizeEnvelopesTask(IPriceEnvelopesPresenter presenter,
            IWofVegasGameSpecificValuesParser wofVegasGameSpecificValuesParser,
            IBonusOutroPopupExecutor bonusOutroPopupExecutor,
            IBetModel betModel,
            PrizeEnvelopesConfiguration prizeEnvelopesConfiguration)
        {
            _wofVegasGameSpecificValuesParser = wofVegasGameSpecificValuesParser;
            _presenter = presenter;
            _bonusOutroPopupExecutor = bonusOutroPopupExecutor;
            _betModel = betModel;
            _prizeEnvelopesConfiguration = prizeEnvelopesConfiguration;
        }

        public override void Execute()
        {
            List<long> prizesList = _wofVegasGameSpecificValuesParser.GetPrizeEnvelopes();

            List<EnvelopePrizeEntry> entries = CreateEntries(prizesList);

            CalculateIfSymbolsArePartOfCombination(entries);

            var firstWinningSymbol = entries.First(x => x.IsPartOfFinalCombination);
            
            _bonusOutroPopupExecutor.SetEnvelopesValues(firstWinningSymbol.PriceValue, firstWinningSymbol.PrizeTierIndex, firstWinningSymbol.PrizeImageIndex);
            // Complete is passed, not called, so the sequence waits for
            // PrizeEnvelopesContainerView to finish its tweens.
            _presenter.Initialize(entries, _betModel.CurrentTotalBet, Complete);
        }

        private List<EnvelopePrizeEntry> CreateEntries(List<long> prizesList)
        {
            List<EnvelopePrizeEntry> envelopePrizeEntries = new List<EnvelopePrizeEntry>();
            foreach (var price in prizesList)
            {
                var priceImageIndex = CalculatePriceImageIndex(price);
                var priceTierIndex = CalculatePriceTierIndex();
                envelopePrizeEntries.Add(new EnvelopePrizeEntry(priceImageIndex,
                    priceTierIndex, price));
            }

            return envelopePrizeEntries;
        }

        private static void CalculateIfSymbolsArePartOfCombination(List<EnvelopePrizeEntry> envelopeEntries)
        {
            // GroupBy keeps first-appearance order, so with values 5, 8, 5, 8, 5, 8 the 5 group
            // wins; First throws InvalidOperationException when no value appears exactly three
            // times.
            var winningGroup = envelopeEntries.GroupBy(n => n.PriceValue).First(x => x.Count() == 3);

            foreach (var entry in winningGroup)
            {
                entry.IsPartOfFinalCombination = true;
            }

            // A group keeps source order, so this flags the third occurrence in the list; since
            // envelopes dequeue in list order, its reveal raises CombinationFound.
            winningGroup.Last().IsTheLastSymbolOfCombination = true;
        }

        private int CalculatePriceTierIndex()
        {
            // Splits coin values into three bands: 9 values with the current one at index 7 give 7
            // / 3 = 2; the result is the same for every entry.
            return _betModel.AvailableCoinValues.IndexOf(_betModel.CurrentCoinValue) /
                   (_betModel.AvailableCoinValues.Count / 3);
        }

        private int CalculatePriceImageIndex(long price)
        {
            // Integer bet multiple looked up in the configured multipliers: bet 100 and price 2500
            // give 25, and {5, 10, 25, 50} yields index 2; no match makes First throw.
            return _prizeEnvelopesConfiguration.pricesMultipliers.IndexOf(_prizeEnvelopesConfiguration
                .pricesMultipliers
                .First(x => (price / _betModel.CurrentTotalBet) == x));
        }
    }

    /// <summary>
    /// One envelope prize: fixed image index, tier index and value, plus two flags that
    /// CalculateIfSymbolsArePartOfCombination sets after construction.
    /// </summary>
    public class EnvelopePrizeEntry
    {
        private readonly int _prizeImageIndex;
        private readonly int _prizeTierIndex;
        private readonly long _priceValue;
        private bool _isPartOfFinalCombination;
        private bool _isTheLastSymbolOfCombination;

        public EnvelopePrizeEntry(int priceImageIndex, int priceTierIndex, long price)
        {
            _prizeImageIndex = priceImageIndex;
            _prizeTierIndex = priceTierIndex;
            _priceValue = price;
        }

        public int PrizeImageIndex => _prizeImageIndex;

        public int PrizeTierIndex => _prizeTierIndex;

        public long PriceValue => _priceValue;

        public bool IsPartOfFinalCombination
        {
            get => _isPartOfFinalCombination;
            set => _isPartOfFinalCombination = value;
        }

        public bool IsTheLastSymbolOfCombination
        {
            get => _isTheLastSymbolOfCombination;
            set => _isTheLastSymbolOfCombination = value;
        }
    }
}
