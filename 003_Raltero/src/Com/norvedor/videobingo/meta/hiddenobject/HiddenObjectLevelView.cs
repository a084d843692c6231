/*
 * Holds a level's hidden objects and decides which of them appear in the sidebar. InitLevel
 * matches each object info to a scene object by id, initialises it, sends the first five to the
 * sidebar, and queues the rest with their buttons disabled. ShowNextItemInQueue later promotes the
 * head of that queue. HideObjects deactivates objects listed as already revealed, and ResetLevel
 * destroys the whole level object. InitView must run before InitLevel because it creates the queue
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.norvedor.videobingo.meta.hiddenobject
{
    public class HiddenObjectLevelView : VBView
    {
        public int roomTemplateId;
        public List<GameObject> hiddenObjects;
        public List<HiddenObjectItemMediator> objectMediatorQueue;

        public override void Cleanup()
        {
            try
            {
                base.Cleanup();

                hiddenObjects.Clear();
                hiddenObjects = null;

                objectMediatorQueue.Clear();
                objectMediatorQueue = null;
            }
            catch (System.Exception e)
            {
                VBLog.LogHandledException(new LogException("[HiddenObjectLevelView]: Cleanup: Error", e));
            }
        }

        public override bool InitView()
        {
            objectMediatorQueue = new List<HiddenObjectItemMediator>();
            base.InitView();

            return true;
        }

        /// <summary>
        /// Each info is matched by a linear search. An info with no matching id is skipped, and
        /// only the first object whose id matches is used because of the break. Example: with 7
        /// infos that all match, the first five matches go to the sidebar and the 6th and 7th enter
        /// the queue in that order.
        /// </summary>
        public void InitLevel(List<MetaObjectInfo> objectInfoList)
        {
            objectMediatorQueue.Clear();

            int itemCounter = 0;

            foreach (var objectInfo in objectInfoList)
            {
                foreach (var obj in hiddenObjects)
                {
                    HiddenObjectItemMediator mediator = obj.GetComponent<HiddenObjectItemMediator>();

                    // Each entry in hiddenObjects is expected to carry a HiddenObjectItemMediator.
                    if (mediator.view.id != objectInfo.id) { continue; }

                    mediator.InitItem(objectInfo);
                    itemCounter++;

                    //only show first 5 items, the rest put in array for queue(we dont want more than 5 items to ever show in the sidebar)
                    if (itemCounter > 5)
                    {
                        // InitItem has just made this item interactable, so a queued item is
                        // switched back off until it is promoted.
                        objectMediatorQueue.Add(mediator);
                        mediator.view.ToggleItemInteractable(false);
                    }
                    else
                    {
                        mediator.InitSidebarItem();
                    }
                    break;
                }
            }
        }

        public void HideObjects(List<MetaObjectInfo> savedLevelObjectsToHide)
        {
            foreach (var objectInfo in savedLevelObjectsToHide)
            {
                foreach (var obj in hiddenObjects)
                {
                    HiddenObjectItemMediator mediator = obj.GetComponent<HiddenObjectItemMediator>();

                    if (mediator.view.id != objectInfo.id) { continue; }

                    mediator.HideItem();
                    break;
                }
            }
        }

        /// <summary>
        /// Callers must make sure the queue is not empty; the level mediator checks the count
        /// before calling.
        /// </summary>
        public void ShowNextItemInQueue()
        {
            //show next hidden object in queue
            objectMediatorQueue[0].view.ToggleItemInteractable(true);
            objectMediatorQueue[0].InitSidebarItem();

            //remove from queue since its just shown now
            objectMediatorQueue.RemoveAt(0);
        }

        public void ResetLevel() 
        {
            //destroy this object freeing all resources
            Destroy(this.gameObject);
            // After the destroy, unused assets are unloaded and a full garbage collection runs,
            // waiting on pending finalizers, which blocks the calling thread until they finish.
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
        }
    }
}
