/*
 * Pairs numeric ids from the mystery dialog data with sprites: characters by CharId, rooms by
 * RoomId with a background and a list of Mapping entries, and FTUE steps by FTUEId.
 * MetaMysterySpriteMapping is the ScriptableObject asset that holds all three lists.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.norvedor.videobingo.meta.mystery
{
    [System.Serializable]
    public class RoomMap
    {
        public int RoomId;
        public string RoomName;
        public Sprite RoomBGSprite;
        public List<Mapping> RoomSprites;
    }

    [System.Serializable]
    public class CharacterMap
    {
        public int CharId;
        public string CharName;
        public Sprite CharSprite;
    }

    [System.Serializable]
    public class FTUEMap
    {
        public int FTUEId;
        public Sprite FTUESprite;
    }

    /// <summary>
    /// This is the scriptable object class for Meta Mystery config for sprites
    /// </summary>
    public class MetaMysterySpriteMapping : ScriptableObject
    {
        public List<CharacterMap> CharacterMap;
        public List<RoomMap> RoomItemsMap;
        public List<FTUEMap> FTUESpriteMap;
    }
}
