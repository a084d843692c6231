/*
 * Counts expand-wild events for the current spin. Each ExpandWildAtPosition event adds one to
 * ExpandingWildsCount, and each SpinDataUpdated event resets it to zero, so three expansions after
 * an update read 3 until the next update. Dispose removes both subscriptions.
 */
using System;
using Raltero.Slots.GameFeatures.ExpandingWild;
using Raltero.Slots.Services.Providers;
using UnityEngine;

namespace Raltero.Slots.ChristmasMagic
{
    public class ChristmasMagicExpandingWildsModel : IChristmasMagicExpandingWildsModel, IDisposable
    {
        private readonly ISpinDataProvider _spinDataProvider;
        private readonly IExpandingWildContainerPM _expandingWildContainerPm;

        public int ExpandingWildsCount { get; private set; }

        public ChristmasMagicExpandingWildsModel(
            ISpinDataProvider spinDataProvider,
            IExpandingWildContainerPM expandingWildContainerPm)
        {
            _spinDataProvider = spinDataProvider;
            _expandingWildContainerPm = expandingWildContainerPm;

            _spinDataProvider.SpinDataUpdated += OnSpinClear;
            _expandingWildContainerPm.ExpandWildAtPosition += OnExpandingWildUpdate;
        }

        private void OnSpinClear()
        {
            ExpandingWildsCount = 0;
        }

        /// <summary>
        /// The coordinate is ignored; only the number of events matters.
        /// </summary>
        private void OnExpandingWildUpdate(Vector2 coord)
        {
            ExpandingWildsCount += 1;
        }

        public void Dispose()
        {
            _spinDataProvider.SpinDataUpdated -= OnSpinClear;
            _expandingWildContainerPm.ExpandWildAtPosition -= OnExpandingWildUpdate;
        }
    }
}
