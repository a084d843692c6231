/*
 * Shows a row of identical symbol icons in a fixed set of Image slots, along with a toaster
 * canvas. SetImage with a count fills the first slots with one sprite and shows the toaster. The
 * index overload fills a single slot. ResetIcon, also run at Start, hides every slot and the
 * toaster.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Belvinia.Slots.StarsAndSevens
{
    public class PlaceHolderContainer : MonoBehaviour
    {
        public List<Image> placeHolders;
		public GameObject toasterObject;

        // Start is called before the first frame update
        void Start()
        {
            ResetIcon();
        }

        /// <summary>
        /// Slots below noOfSymbol get the sprite and are shown, and the rest are hidden. For
        /// example, 3 with five slots shows slots 0 to 2, and a count above the slot count fills
        /// every slot.
        /// </summary>
        public void SetImage(int noOfSymbol,Sprite imgToSet)
        {
            HideToaster(true);

            if (placeHolders != null)
            {
                for (int i = 0; i < placeHolders.Count; i++)
                {
                    if(i < noOfSymbol)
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

        public void SetImage(Sprite imgToSet,int index)
        {
            placeHolders[index].enabled = true;
            placeHolders[index].sprite = imgToSet;
        }

        public void ResetIcon()
        {
            HideToaster(false);

            if (placeHolders != null)
            {
                for (int i = 0; i < placeHolders.Count; i++)
                {
                     placeHolders[i].enabled =false;
                }
            }
        }

		/// <summary>
		/// Passing true enables the toaster's Canvas and false disables it; with no toaster
		/// assigned it does nothing.
		/// </summary>
		public void HideToaster(bool value)
		{
			if(toasterObject != null)
			{
				if(value)
				{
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
