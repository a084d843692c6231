/*
 * Resets the collections model, then broadcasts the collectible count and maximum required, both
 * read after the reset, so listeners see the cleared state.
 */
using com.norvedor.framelib;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo
{
    public class ClearCollectibleCommand : VBCommand
    {
        [Inject] public CollectionsModel collectionsModel { get; set; }
        [Inject] public UpdateCollectibleCount updateCollectibleCount { get; set; }

        public override void Execute()
        {
            base.Execute();
            collectionsModel.Reset();
            updateCollectibleCount.Dispatch(collectionsModel.GetCollectiblesCount(), collectionsModel.maxRequired);
        }
    }
}
