using System.Collections.Generic;
using Frame.FeatureConfig;

namespace SlotsProductionKit.Platform.Packages
{
    /// <summary>
    /// The kit's feature config: no values are fetched, so a game run by the mock container reads
    /// every key as missing and keeps its own defaults.
    /// </summary>
    public class FeatureConfigModelMock : FeatureConfigModel
    {
        public FeatureConfigModelMock()
        {
            Update(new Dictionary<string, object>());
        }
    }
}
