/*
 * Defines the JSON-mapped data for a tile-puzzle collection meta game: a spin result with earned
 * tokens, tile positions and per-level status, dialog and puzzle-state value objects, and the
 * collection nodes that the engine config lists. Newtonsoft maps each JsonProperty name onto its
 * field. The engine's ToString nests each node's own ToString inside the base engine text.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace com.norvedor.videobingo.meta.collection1
{
    public class MetaTilePuzzleSpinResult
    {
        [JsonProperty("tokensEarned")]
        public long tokensEarned;

        [JsonProperty("tilePositions")]
        public List<int> tilePositions;

        [JsonProperty("levelStatus")]
        public SortedDictionary<int, string> levelStatus;
    }

    public class PuzzleCompletePanelVO : DialogVO
    {
        public int id { get; set; }
        public string message { get; set; }
        public long coins { get; set; }
        public ClientConfigDataVO badgeData { get; set; }
    }

    public class PuzzleStateVO
    {
        public int id { get; set; }
        public List<int> sequence { get; set; }
        public bool showAnim { get; set; }
        public bool completed { get; set; }
    }

    public class CollectionNode
    {
        [JsonProperty("id")]
        public int id;

        [JsonProperty("collectiblesRequired")]
        public int collectiblesRequired;

        [JsonProperty("tokenAward")]
        public int tokenAward;

        [JsonProperty("name")]
        public string name;

        [JsonProperty("stretchPuzzle")]
        public bool stretchPuzzle;

        /// <summary>
        /// Newtonsoft builds the node with this constructor before it fills fields, so any key
        /// missing from the JSON keeps these values, such as id -1 and name "noname".
        /// </summary>
        public CollectionNode()
        {
            this.id = -1;
            this.collectiblesRequired = 0;
            this.tokenAward = 0;
            this.name = "noname";
            this.stretchPuzzle = false;
        }

        public override string ToString()
        {
            return string.Format("{{id: {0}, collectiblesRequired: {1}, tokenAward: {2}, name: {3}, stretchPuzzle: {4}}}", id, collectiblesRequired, tokenAward, name, stretchPuzzle);
        }
    }

    public class VBCollectionMiniGameEngine : VBMetaGameEngine
    {
        [JsonProperty("tileNodes")]
        public List<CollectionNode> tileNodes;

        public override string ToString()
        {
            // Doubled braces print literal braces. A null tileNodes prints as an empty list, and
            // mileStones always prints as [].
            return string.Format("{{{0}, tileNodes: [{1}], mileStones:[]}}", base.ToString(), string.Join(", ", (tileNodes==null? new List<string>() : tileNodes.Select(cn => cn.ToString())).ToArray()));
        }
    }
}
