/*
 * Holds objects to hide and a phone-only flag, but its Apply override takes no action.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IxnoLio.GlobalHud
{
    public class CasinoPlusHide : GlobalHudDetector
    {
        public List<GameObject> objectsToHide;
        public bool phoneOnly = false;

        protected override void Apply()
        {
        }
    }
}
