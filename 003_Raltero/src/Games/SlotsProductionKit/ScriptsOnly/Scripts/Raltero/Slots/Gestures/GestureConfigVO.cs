/*
 * Lists the gestures, any one of which completes a WaitForUserGesture task.
 */
using System.Collections.Generic;

namespace Games.SlotsProductionKit.ScriptsOnly.Scripts.Raltero.Slots.Gestures
{
    public class GestureConfigVO
    {
        public List<UserGesture> Gestures = new List<UserGesture>();
    }
}
