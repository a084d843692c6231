/*
 * Holds the wild ball panel and confirm button and raises onConfirmButtonSignal for the mediator;
 * it also defines BingoNumber, a serializable pair of a letter and a number.
 */
using UnityEngine;
using System;
using com.norvedor.videobingo.zenject;
using UnityEngine.UI;

namespace com.norvedor.videobingo
{
    public class WildBallView : VBSceneView
    {
        public Signal onConfirmButtonSignal;
        public UnityEngine.UI.Button confirmButton;
        public GameObject wildBallPanel;

        public override bool InitView()
        {
            base.InitView();

            onConfirmButtonSignal = new Signal();
            wildBallPanel.SetActive(false);
            // Starts hidden with confirm disabled; ActivateConfirmButton enables confirm once a
            // number is selected.
            confirmButton.interactable = false;

            return true;
        }

        public override void Cleanup()
        {
            base.Cleanup();
            onConfirmButtonSignal = null;
        }

        internal void Hide()
        {
            confirmButton.interactable = false;
            wildBallPanel.SetActive(false);
        }

        /// <summary>
        /// selectedNumber is not used; any selection just enables confirm.
        /// </summary>
        internal void ActivateConfirmButton(int selectedNumber)
        {
            confirmButton.interactable = true;
        }

        public void OnConfirmButton()
        {
            // Cleanup sets the signal to null, so a click after cleanup does nothing.
            if (onConfirmButtonSignal != null)
            {
                onConfirmButtonSignal.Dispatch();
            }
        }
    }

    /// <summary>
    /// Pairs a bingo letter with a number; marked Serializable so that Unity can serialize it.
    /// </summary>
    [Serializable]
    public class BingoNumber
    {
        public ENUM_BINGO letter;
        public int number;

        /// <summary>
        /// Leaves letter at its enum default and number at 0.
        /// </summary>
        public BingoNumber()
        {
        }

        public BingoNumber(ENUM_BINGO letter, int number)
        {
            this.letter = letter;
            this.number = number;
        }
    }
}
