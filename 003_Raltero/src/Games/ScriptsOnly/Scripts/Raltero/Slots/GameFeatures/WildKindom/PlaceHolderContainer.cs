/*
 * Shows a row of symbol images and switches the toaster canvas on or off. SetImage shows the first
 * noOfSymbol placeholders with one sprite, hides the rest and enables the canvas. ResetIcon hides
 * every placeholder and disables the canvas, and Start calls it so the row begins empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Games.ScriptsOnly.Scripts.Raltero.Slots.GameFeatures.WildKindom
{
    public class PlaceHolderContainer : MonoBehaviour
    {
        public List<Image> placeHolders;
        public GameObject toasterObject;

        void Start()
        {
            ResetIcon();
        }

        public void SetImage(int noOfSymbol, Sprite imgToSet)
        {
            // Passing true enables the toaster canvas.
            HideToaster(true);
            if(placeHolders != null)
            {
                for (int i = 0; i < placeHolders.Count; i++)
                {
                    // With 5 placeholders and noOfSymbol 3, images 0–2 show and 3–4 are hidden.
                    // Zero or less hides all of them, and a count of 5 or more shows all.
                    if (i < noOfSymbol)
                    {
                        placeHolders[i].enabled = true;
                        placeHolders[i].sprite = imgToSet;
                    }
                    else
                    {
                        placeHolders[i].enabled = false;
                    }
                }
            }
        }

        public void ResetIcon()
        {
            HideToaster(false);
            if (placeHolders != null)
            {
                for (int i = 0; i < placeHolders.Count; i++)
                {
                    placeHolders[i].enabled = false;
                }
            }
        }

        public void HideToaster(bool value)
        {
            if (toasterObject != null)
            {
                if (value)
                {
                    // toasterObject must carry a Canvas component.
                    toasterObject.GetComponent<Canvas>().enabled = true;
                }
                else
                {
                    toasterObject.GetComponent<Canvas>().enabled = false;
                }
            }
        }

    }
}
