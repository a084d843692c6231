/*
 * Serializable data holders that Unity can keep as assets for the dice board. One lists level
 * layouts, each a layout id with per-tile x scale, animation type and whether a house is on the
 * tile. The other maps tile sprite type values to sprites.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.norvedor.videobingo.meta.diceBoard
{
    [Serializable]
    public class LevelLayoutData
    {
        public int                   layoutId;
        public List<DiceBoardTileData> diceBoardTileData;
    }

    [Serializable]
    public class DiceBoardTileData
    {
        public int xScale;
        public AnimType animType;
        public bool     IsHousePresent;
    }
    public class DiceBoardLevelLayoutConfig : ScriptableObject
    {
        public List<LevelLayoutData> levelLayoutData;
    }
    
    
    [Serializable]
    public class ItemMap  
    {  
        public E_META_BOARD_TILE_SPRITE_TYPE ItemName;  
  
        public Sprite ItemSprite;  
    }  
    public class MetaDiceBoardSpriteMapping : ScriptableObject 
    {
        public List<ItemMap> BoardItems;
    }
}
