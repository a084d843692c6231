/*
 * On press, queues ShowStarPanel, which PartyFoulBonusGameView uses to toggle its gift views.
 */
using UnityEngine;

namespace JackpotBoogie
{
    public class StarPanelView : MonoBehaviour
    {
        public void OnPress()
        {
            EventManagerTyped.Queue<GiftBonusGameView.Events>(GiftBonusGameView.Events.ShowStarPanel);
        }
    }
}
