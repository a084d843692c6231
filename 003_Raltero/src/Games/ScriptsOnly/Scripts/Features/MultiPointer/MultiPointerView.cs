/*
 * Runs the multi-pointer envelope picker and the wheel angle. SetValues stores the pointer count,
 * the wrapped wheel index and the segment count, then subscribes to and arms every envelope. The
 * first reveal fills in all envelopes, disarms them, raises OnPickerComplete and unsubscribes, so
 * each SetValues call serves a single pick; RotateWheel uses the stored index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

namespace Games.ScriptsOnly.Scripts.Features.MultiPointer
{
    public class MultiPointerView : MonoBehaviour
    {
        private IMultiPointerPresenter _multiPointerPresenter;
        public Animator _mainAnimator;
        public List<MultiPointerEnvelopeView> _envelopes;
        public Transform _wheelGroup;
        /// <summary>
        /// Candidate counts shown on unpicked envelopes; the real count is removed from this pool
        /// before drawing.
        /// </summary>
        private List<int> _textValues = new List<int> {2, 3, 4, 5};
        private int _count;
        private int _index;
        private int _wheelValuesCount;
        public Action OnPickerComplete { get; set; }

        [Inject]
        public void Init(IMultiPointerPresenter doubleWheelPresenter)
        {
            _multiPointerPresenter = doubleWheelPresenter;
            _multiPointerPresenter.View = this;
        }

        public void SetValues(int count, int index, int wheelValuesCount)
        {
            _mainAnimator.SetFloat("NumberOfPickers", count);
            _index = index;
            _count = count;
            _wheelValuesCount = wheelValuesCount;
            foreach (var multiPointerEnvelopeView in _envelopes)
            {
                InitEnvelope(count, multiPointerEnvelopeView);
            }
        }

        private void InitEnvelope(int count, MultiPointerEnvelopeView multiPointerEnvelopeView)
        {
            multiPointerEnvelopeView.RevealRequested += OnRevealRequested;
            multiPointerEnvelopeView.SetCount(count);
            multiPointerEnvelopeView.SetCanClick(true);
        }

        private void OnRevealRequested()
        {
            // With _count 3 the pool is {2, 4, 5}; each drawn value is removed, so unpicked
            // envelopes show distinct decoys, and there can be no more unpicked envelopes than
            // pool entries.
            var availableValues = new List<int>(_textValues.Where(x => x != _count));
            foreach (var multiPointerEnvelopeView in _envelopes)
            {
                if (!multiPointerEnvelopeView.IsSelected)
                {
                    // Unity's integer Random.Range excludes its upper bound, so the index always
                    // falls inside the list.
                    int randomValue = availableValues[UnityEngine.Random.Range(0, availableValues.Count)];
                    availableValues.Remove(randomValue);
                    multiPointerEnvelopeView.SetCount(randomValue);
                    multiPointerEnvelopeView.SetRed();
                    multiPointerEnvelopeView.Reveal();
                }
                else
                {
                    // The clicked envelope always shows the real count, whatever it showed before.
                    multiPointerEnvelopeView.SetCount(_count);
                }

                multiPointerEnvelopeView.SetCanClick(false);
            }

            // Raised before cleanup; MultiPointerPresenter.Start assigns it, so it must have run
            // by now.
            OnPickerComplete();

            CleanupEnvelopes();
        }

        public void CleanupEnvelopes()
        {
            foreach (var multiPointerEnvelopeView in _envelopes)
            {
                multiPointerEnvelopeView.RevealRequested -= OnRevealRequested;
            }
        }

        public void ResetEnvelopes()
        {
            foreach (var multiPointerEnvelopeView in _envelopes)
            {
                multiPointerEnvelopeView.Reset();
            }
        }

        public void RotateWheel()
        {
            // Example: 20 segments and index 7 give -18 * 7 = -126 degrees; integer division
            // truncates when the count doesn't divide 360.
            var wheelAngle = -360 / _wheelValuesCount * _index;
            _wheelGroup.localRotation = Quaternion.Euler(0, 0, wheelAngle);
        }
    }
}
