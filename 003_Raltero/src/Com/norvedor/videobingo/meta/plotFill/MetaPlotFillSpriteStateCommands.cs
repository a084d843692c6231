/*
 * ScriptableObject data that maps each meta item type to two sprites, one for a single item and
 * one for a group.
 */
using SRF;
using UnityEngine;
using System.Collections.Generic;

namespace com.norvedor.videobingo.meta.plotFill
{
    [System.Serializable]
    public class ItemMap
    {
        public E_META_ITEM_TYPE ItemName;
        public Sprite SingleSprite;
        public Sprite GroupSprite;
    }

    public class MetaPlotFillSpriteMapping : ScriptableObject
    {
        public List<ItemMap> PlotItems;
    }
}
