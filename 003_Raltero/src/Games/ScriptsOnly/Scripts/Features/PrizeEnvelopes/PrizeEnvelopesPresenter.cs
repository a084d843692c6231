/*
 * Holds one round's prize queue and relays between the task and the views. Initialize stores the
 * completion callback, refills the queue in list order and raises OnInitialize. Envelope clicks
 * dequeue prizes, the last winning reveal raises CombinationFound, and NotifyTwinsCompleted runs
 * the stored callback.
 */
using System;
using System.Collections.Generic;
using Raltero.Slots.Services.Providers;
using UnityEngine;

namespace Games.ScriptsOnly.Scripts.Features.PrizeEnvelopes
{
    public class PrizeEnvelopesPresenter : IPriceEnvelopesPresenter
    {
        public event Action CombinationFound = () => { };
        public event Action<int> OnInitialize = (i) => { };

        private Queue<EnvelopePrizeEntry> prizes = new Queue<EnvelopePrizeEntry>();
        private ISpinDataProvider _spinDataProvider;
        private PrizeEnvelopesConfiguration _prizeEnvelopesConfiguration;
        private Action completeCallback;

        public void Initialize(List<EnvelopePrizeEntry> entries, int betModelCurrentTotalBet, Action complete)
        {
            completeCallback = complete;
            prizes.Clear();
            foreach (var envelopePrizeEntry in entries)
            {
                prizes.Enqueue(envelopePrizeEntry);
            }

            OnInitialize(betModelCurrentTotalBet);
        }

        public EnvelopePrizeEntry GetNextPrize()
        {
            // Queue.Dequeue throws InvalidOperationException if more envelopes are revealed than
            // entries were given.
            return prizes.Dequeue();
        }

        public void NotifyTwinsCompleted()
        {
            completeCallback.Invoke();
        }

        public void NotifyCombinationFound()
        {
            CombinationFound();
        }
    }
}
