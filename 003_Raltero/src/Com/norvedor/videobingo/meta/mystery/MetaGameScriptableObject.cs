/*
 * Serializable data shapes for the mystery meta-game's dialog config. Each level maps to intro,
 * outro and FTUE dialog lists, and each room maps to per-item dialog lists. Every dialog line is a
 * MetaGameDialogInfo that carries a character id, the text and the flags for what may be shown
 * with it. Because the classes are [System.Serializable], Unity can store them inside
 * MetaGameMysteryDialogConfigScriptableObject's lists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.norvedor.videobingo.meta.mystery
{
    [System.Serializable]
    public class MetaGameIntroOutroData
    {
        public int levelId;
        public MetaGameIntroData introData;
        public MetaGameOutroData outroData;
    }

    [System.Serializable]
    public class MetaGameFTUEData
    {
        public int levelId;
        public List<MetaGameDialogInfo> ftueData;
    }

    [System.Serializable]
    public class MetaGameRoomData
    {
        public int roomId;
        public List<RoomItemInfo> roomData;
    }

    [System.Serializable]
    public class MetaGameIntroData
    {
        public List<MetaGameDialogInfo> introDialogInfo;
    }

    [System.Serializable]
    public class MetaGameOutroData
    {
        public List<MetaGameDialogInfo> outroDialogInfo;
    }

    [System.Serializable]
    public class MetaGameDialogInfo
    {
        public int CharacterId;
        public string Dialog;
        public int FtueId;
        public bool canShowEnlargeItem;
        public bool canShowZoomItem;
        public bool canShowSkip;
        public bool canShowCollectible;
    }

    [System.Serializable]
    public class RoomItemInfo
    {
        public bool canShowEnlargeItem;
        public int ItemId;
        /// <summary>
        /// Dialog lines tied to this item; the item itself has its own canShowEnlargeItem flag,
        /// separate from the per-line flags.
        /// </summary>
        public List<MetaGameDialogInfo> roomDialogInfo;
    }
}
