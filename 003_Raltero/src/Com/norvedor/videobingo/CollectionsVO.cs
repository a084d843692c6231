/*
 * Plain data holders for collection data: a list of named assets with ids, per-node lists of
 * available counts per card, and an id and file name for meta daub.
 */
using System.Collections.Generic;

namespace com.norvedor.videobingo
{
    public class CollectionAssetVO
    {
        public string assetName { get; set; }
        public int id { get; set; }
    }

    public class NodeCollectionVO
    {
        public int node { get; set; }
        public List<int> availableCountPerCard { get; set; }
    }

    public class CollectionsVO
    {
        public List<CollectionAssetVO> assets { get; set; }
        public List<NodeCollectionVO> availableCountPerNode { get; set; }
        public int metaDaubId { get; set; }
        public string metaDaubFileName { get; set; }
    }
}
