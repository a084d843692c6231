/*
 * Tracks collectible counts per id, along with the config entries that map an id to an asset name.
 * UpdateData must run before the count methods because it creates collectionCount, and calling it
 * again starts from an empty dictionary. Counts change through AddCollectible, RemoveCollectible
 * and UpdateCollectible, and are read per id or as a total.
 */
using System.Collections.Generic;
using RALTERO.Clients;

namespace com.norvedor.videobingo
{
    public class CollectionsModel : VBModel
    {
        public int maxRequired { get; set; }
        public int collectiblesInSession { get; set; }
        public Dictionary<int, int> collectionCount;
        private List<ClientConfigDataVO> collectionsVO;
        
        public void UpdateData(List<ClientConfigDataVO> vo)
        {
            collectionCount = new Dictionary<int, int>();
            collectionsVO = vo;
        }

        public void AddCollectible(int collectibleId, int delAmount=1)
        {
            // An unseen id starts at 0 and then gets delAmount, so AddCollectible(7) on a new id
            // gives 1.
            if (!collectionCount.ContainsKey(collectibleId))
            {
                collectionCount[collectibleId] = 0;
            } 
            collectionCount[collectibleId] += delAmount;
        }

        public void RemoveCollectible(int collectibleId, int delAmount=1)
        {
            // Ids not yet present are left untouched; known ids are decreased with no lower bound,
            // so 1 minus 2 gives -1.
            if (collectionCount.ContainsKey(collectibleId))
            {
                collectionCount[collectibleId] -= delAmount;
            }
        }

        /// <summary>
        /// Sets each id in data to its value outright rather than adding to it; ids absent from
        /// data keep their counts.
        /// </summary>
        public void UpdateCollectible(Dictionary<int, int> data)
        {
            foreach (var kp in data)
            {
                var collectibleId = kp.Key;
                if (!collectionCount.ContainsKey(collectibleId))
                {
                    collectionCount[collectibleId] = 0;
                }
                collectionCount[collectibleId] = kp.Value;
            }
        }

        /// <summary>
        /// Sums over all ids, so {3: 2, 5: 4} gives 6.
        /// </summary>
        public int GetCollectiblesCount()
        {
            var count = 0;
            foreach(var kp in collectionCount)
            {
                count += kp.Value;
            } 
            return count;           
        }

        public int GetCollectiblesCountForId(int id)
        {
            if (collectionCount.ContainsKey(id))
            {
                return collectionCount[id];
            }
            else
            {
                return 0;
            }
        }

        public override void Reset()
        {
            // Only collectiblesInSession is zeroed; collectionCount keeps its counts.
            base.Reset();
            collectiblesInSession = 0;
        }

        public string GetAssetNameForId(int id)
        {
            // Linear scan that returns the asset name of the first entry with a matching id, or an
            // empty string when none matches.
            foreach (var item in collectionsVO)
            {
                if (item.id == id)
                {
                    return item.assetName;
                }
            }
            return "";
        }
    }
}
