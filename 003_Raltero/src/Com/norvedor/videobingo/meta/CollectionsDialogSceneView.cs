/*
 * Keeps the collection items found under this dialog in a list ordered by id, and unlocks or names
 * them by id. ClosePopup fires closeSignal for the mediator.
 */
using System;
using System.Collections.Generic;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo.meta
{
    public class CollectionsDialogSceneView : DialogSceneView
    {
        private List<CollectionSceneView> _collections;
        public Signal closeSignal;

        public override bool InitView()
        {
            base.InitView();
            closeSignal = new Signal();
            _collections = new List<CollectionSceneView>();
            // Passing true includes inactive children, so hidden items are found too.
            CollectionSceneView[] collectionViews = GetComponentsInChildren<CollectionSceneView>(true);
            for (int index = 0; index < collectionViews.Length; index++)
            {
                int collectionId = index;
                // Slot i holds the first child whose id equals i, or null if none does. Children
                // with ids 2, 0, 1 give the order 0, 1, 2, while ids 0 and 5 give item 0 followed
                // by null.
                _collections.Add(Array.Find(collectionViews, p => p.id == collectionId));
            }
            return true;
        }

        public void OnCollectionUnlocked(int id)
        {
            UnlockCollectionById(id);
        }

        public void UpdateUnlockedCollections(List<int> ids)
        {
            foreach (int id in ids)
            {
                UnlockCollectionById(id);
            }
        }

        void UnlockCollectionById(int id)
        {
            foreach (CollectionSceneView collection in _collections)
            {
                // Null slots are skipped, and every item with a matching id is unlocked.
                if (collection != null && collection.id == id)
                {
                    collection.Unlock();
                }
            }
        }

        internal string CollectionIdToName(int id)
        {
            foreach (CollectionSceneView collection in _collections)
            {
                if (collection != null && collection.id == id)
                {
                    return collection.collectionName;
                }
            }
            // Returned when no item has the id; that value then reaches the analytics event as the
            // collection name.
            return "none";
        }

        public void ClosePopup()
        {
            closeSignal.Dispatch();
        }
    }
}
