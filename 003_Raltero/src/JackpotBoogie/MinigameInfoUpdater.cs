/*
 * Keeps the minigame's star and winnings labels current by subscribing in Start to the
 * SyncStarCount and SyncWinnings typed events and writing each payload into its text mesh.
 * Winnings are passed through StringUtils.FormatNumberString.
 */
using UnityEngine;

namespace JackpotBoogie
{
    public class MinigameInfoUpdater : MonoBehaviour
    {
        public EasyFontTextMesh starText;
        public EasyFontTextMesh winningsText;
        
        void Start()
        {
            EventManagerTyped.Subscribe<GiftBonusGameView.Events, int>(GiftBonusGameView.Events.SyncStarCount, Event_SyncStarCount);
            EventManagerTyped.Subscribe<GiftBonusGameView.Events, long>(GiftBonusGameView.Events.SyncWinnings, Event_SyncWinnings);
        }
        
        private void Event_SyncStarCount(int stars)
        {
            starText.Text = stars.ToString();
        }

        private void Event_SyncWinnings(long winnings)
        {
            winningsText.Text = StringUtils.FormatNumberString(winnings, false, 6);
        }
    }
}
