/*
 * Holds inspector-assigned sprite and material lists that MetagameCollection_1Mediator passes to
 * the asset manager.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.norvedor.videobingo.meta.collection1
{
    public class AssetContainer : MonoBehaviour
    {
        public List<Sprite> Sprites;
        public List<Material> Materials;
    }
}
