/*
 * Wraps a MetaPlotFillAssetReferences component in a settable property.
 */
using UnityEngine;

namespace com.norvedor.videobingo.meta.plotFill
{
    public class MetaPlotFillAssets
    {
        public MetaPlotFillAssetReferences References { get; set; }
    }
}
