/*
 * Declares signals that carry either one unlocked collection id or a list of them.
 */
using com.norvedor.videobingo.zenject;
using System.Collections.Generic;

namespace com.norvedor.videobingo.meta
{
    public class CollectionUnlocked: Signal<int>
    {

    }

    public class UpdateUnlockedCollectionStatus : Signal<List<int>>
    {

    }
}
