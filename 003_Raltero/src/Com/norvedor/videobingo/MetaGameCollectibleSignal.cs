/*
 * Collectible signals: a daub on a collectible with its value object, a clear, a bulk update as an
 * int-to-int map, and a count update with two ints.
 */
using System.Collections.Generic;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo
{
    public class OnDaubCollectible : Signal<CollectibleDaubVO> { }

    public class ClearCollectible : Signal { }

    public class UpdateCollectible : Signal<Dictionary<int, int>> { }

    public class UpdateCollectibleCount : Signal<int, int>{ }
}
