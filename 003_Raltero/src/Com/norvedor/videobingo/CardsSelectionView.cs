/*
 * Holds the card-count toggles and turns selections into a 1-based count. UpdateCardSelection
 * switches on exactly the toggle for a given count and turns the rest off, while OnCardSelected
 * dispatches a count on onCardSelected only when its toggle is on. InitView creates the signal and
 * must run before anything subscribes, and Cleanup drops both the toggle list and the signal.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// Draws the card selection buttons
    ///
    /// </summary>
    public class CardsSelectionView : VBSceneView
    {
        public Signal<int> onCardSelected;

        public List<Toggle> interactiveCmpts;

        public override bool InitView()
        {
            base.InitView();
            UIObjectId = UIConstants.WAGER_SCREEN_CARDS_SELECTION_PANEL;
            onCardSelected = new Signal<int>();
            return true;
        }

        public void UpdateCardSelection(int index)
        {
            // Counts are 1-based, so an index equal to interactiveCmpts.Count still passes this
            // check and selects the last toggle.
            if (index > interactiveCmpts.Count)
            {
                VBLog.LogHandledException(new Exception("Error : Selected card index is out of cards collection count."));
                return;
            }

            // Index 3 picks interactiveCmpts[2]; the loop then leaves that toggle on and every
            // other toggle off.
            Toggle toggle = interactiveCmpts[index - 1];
            for (int i = 0; i < interactiveCmpts.Count; i++)
            {
                interactiveCmpts[i].isOn = interactiveCmpts[i].Equals(toggle);
            }
        }

        public void OnCardSelected(int index)
        {
            // Ignores calls for a toggle that is off, so switching a toggle off produces no
            // dispatch.
            if (interactiveCmpts[index - 1].isOn)
            {
                onCardSelected.Dispatch(index);
            }
        }

        public override void OnToggle(bool val)
        {
            base.OnToggle(val);
            for (var i = 0; i < interactiveCmpts.Count; i++)
            {
                interactiveCmpts[i].interactable = val;
            }
        }

        public override void Cleanup()
        {
            Destroy(gameObject.GetComponent<Image>());
            interactiveCmpts = null;
            onCardSelected = null;
            base.Cleanup();
        }
    }
}
