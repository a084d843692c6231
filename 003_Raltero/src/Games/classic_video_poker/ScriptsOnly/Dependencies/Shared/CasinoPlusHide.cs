/*
 * Inspector-configured GlobalHudDetector that holds a list of objects and a phoneOnly flag. Its
 * Apply step has an empty body.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Games.classic_video_poker.ScriptsOnly.Dependencies.Shared
{
    public class CasinoPlusHide : GlobalHudDetector
    {
        public List<GameObject> objectsToHide;

        public bool phoneOnly;

        protected override void Apply()
        {
        }
    }
}
