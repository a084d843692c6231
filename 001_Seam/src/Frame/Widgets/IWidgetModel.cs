/*
 * Widget settings: feature keys, an asset bundle name and a bundle auto-close flag.
 */
using UnityEngine;

namespace Frame.Widgets
{
  public interface IWidgetModel
  {
    string WidgetConfigurationFeature { get; }
    string FeatureActiveKey { get; }
    string AssetBundleName { get; }
    bool AutoCloseBundleOnInstantiate { get; }
  }
}
