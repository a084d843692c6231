/*
 * Message classes for the slot collections feature. The four empty classes carry no data and act
 * only as markers. Each of the other three wraps one value set in its constructor: a notification
 * count, an animator trigger name, or a sprite for the next card.
 */
using UnityEngine;

namespace Raltero.Modules.SlotCollections
{
    public class CollectionsButtonClickedSignal {}
    public class FiveOfKindCollectionsButtonClickedSignal {}
    public class MysteryBarCollectionsButtonClickedSignal {}
    public class DeepLinkSlotCollectionsSignal {}
    
    public class CollectionsUpdateNotificationCountSignal
    {
        /// <summary>
        /// A public, writable field, so any receiver can read or overwrite the count after
        /// construction.
        /// </summary>
        public int _notificationCount;

        public CollectionsUpdateNotificationCountSignal(int notificationCount)
        {
            _notificationCount = notificationCount;
        }
    }
    
    public class CollectionsSetAnimatorTriggerSignal
    {
        public string _animatorTrigger;

        public CollectionsSetAnimatorTriggerSignal(string animatorTrigger)
        {
            _animatorTrigger = animatorTrigger;
        }
    }
    
    public class CollectionsSetNextCardSpriteSignal
    {
        /// <summary>
        /// May hold null; the constructor stores whatever sprite reference it is given without
        /// checking it.
        /// </summary>
        public Sprite _sprite;

        public CollectionsSetNextCardSpriteSignal(Sprite sprite)
        {
            _sprite = sprite;
        }
    }
}
