/*
 * Holds the set of free-play picks and allows one choice per Setup. Setup subscribes to every
 * pick's Click. The first click unsubscribes them all, reveals the awarded count on the clicked
 * pick and notifies the presenter. The view registers itself with the presenter when Zenject
 * injects it.
 */
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Wof3d.Features.FreePlaySelector.Views
{
    public class FreePlaySelectorView : MonoBehaviour
    {
        [SerializeField] private List<FreePlaySelectionView> _freePlaySelections;

        private IFreePlaySelectorPresenter _freePlaySelectorPresenter;
        private int _freePlaysAwarded;

        [Inject]
        private void Init(IFreePlaySelectorPresenter freePlaySelectorPresenter)
        {
            _freePlaySelectorPresenter = freePlaySelectorPresenter;
            _freePlaySelectorPresenter.Init(this);
        }

        public void Reset()
        {
            foreach (var freePlaySelection in _freePlaySelections)
            {
                freePlaySelection.Reset();
            }
        }

        public void Setup(int freePlaysAwarded)
        {
            _freePlaysAwarded = freePlaysAwarded;

            foreach (var freePlaySelection in _freePlaySelections)
            {
                freePlaySelection.Click += OnClickSelection;
            }
        }

        private void OnClickSelection(FreePlaySelectionView freePlaySelectionView)
        {
            // Unsubscribing before the reveal means later clicks on any pick are ignored until
            // Setup runs again.
            foreach (var freePlaySelection in _freePlaySelections)
            {
                freePlaySelection.Click -= OnClickSelection;
            }

            freePlaySelectionView.Reveal(_freePlaysAwarded);

            _freePlaySelectorPresenter.NotifySelection();
        }
    }
}
