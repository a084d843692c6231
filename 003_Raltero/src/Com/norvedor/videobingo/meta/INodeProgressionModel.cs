/*
 * Tracks meta-game node progress: status strings per node and per sub-node kept in sorted key
 * order, the current node and its status, and screen info. The enum names the screens where a meta
 * FTUE can appear, and the delegate gives the type for a meta bingo daub animation callback.
 */
using System.Collections.Generic;

namespace com.norvedor.videobingo.meta
{
    public enum ENUM_META_FTUE_SCREEN
    {
        WAGER,
        MAIN_GAME,

        META_GAME
    }
    public delegate void OnMetaBingoDaubAnimCallback();

    public interface INodeProgressionModel
    {
        SortedDictionary<int, string> NodeStatus { get; set; }
        SortedDictionary<int, string> SubNodeStatus { get; set; }
        int CurrentNode { get; set; }
        ENUM_NODE_PROGRESSION_STATUS CurrentNodeStatus { get; set; }
        NodeProgressionScreenInfo screenInfo { get; set; }

        ENUM_NODE_PROGRESSION_STATUS GetNodeStatus(int nodeId);

        ENUM_NODE_PROGRESSION_STATUS GetSubNodeStatus(int subNodeId);

        bool IsCurrentNodeUnlocked();

        int GetSubNodeCollectibleCount();

        bool CanAutoOpenMetagame();
    }
}
