/*
 * One clickable pick in the free-play selector. A mouse press raises Click with this pick, Reveal
 * writes a number to its text and fires the reveal trigger, and Reset fires the reset trigger on
 * the animator.
 */
using System;
using UnityEngine;

namespace Raltero.Slots.Wof3d.Features.FreePlaySelector.Views
{
    public class FreePlaySelectionView : MonoBehaviour, IDisposable
    {
        private static readonly string TRIGGER_RESET = "TriggerReset";
        private static readonly string TRIGGER_REVEAL = "TriggerReveal";

        [SerializeField] private Animator _animator;
        [SerializeField] private TMPro.TextMeshPro _textMeshPro;

        public event Action<FreePlaySelectionView> Click = (a) => { };

        public void Reset()
        {
            _animator.SetTrigger(TRIGGER_RESET);
        }

        public void Reveal(int number)
        {
            _textMeshPro.text = number.ToString();
            _animator.SetTrigger(TRIGGER_REVEAL);
        }

        private void OnMouseDown()
        {
            Click(this);
        }

        public void Dispose()
        {
            // Setting the event to null drops every subscriber at once.
            Click = null;
        }
    }
}
