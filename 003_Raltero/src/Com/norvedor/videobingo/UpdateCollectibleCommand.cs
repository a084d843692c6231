/*
 * Totals the injected collectible counts, passes the dictionary to the collections model, and
 * dispatches the total with the model's maximum required count.
 */
using System.Collections.Generic;
using Zenject;

namespace com.norvedor.videobingo
{
    public class UpdateCollectibleCommand : VBCommand
    {
        [Inject]
        public Dictionary<int, int> collectibles { get; set; }
        [Inject]
        public CollectionsModel collectionsModel { get; set; }
        [Inject]
        public UpdateCollectibleCount updateCollectibleCount { get; set; }

        public override void Execute()
        {
            base.Execute();
            int totalCount = 0;
            // With a null dictionary the model is not updated, but the count signal still fires
            // with a total of 0. Example: {1:2, 5:3} gives a total of 5.
            if (collectibles != null)
            {
                foreach (KeyValuePair<int, int> pair in collectibles)
                {
                    totalCount += pair.Value;
                }

                collectionsModel.UpdateCollectible(collectibles);
            }

            VBLog.LeaveBreadcrumb("[UpdateCollectibleCommand]: "+totalCount + "/" + collectionsModel.maxRequired);
            
            updateCollectibleCount.Dispatch(totalCount, collectionsModel.maxRequired);
        }
    }
}
