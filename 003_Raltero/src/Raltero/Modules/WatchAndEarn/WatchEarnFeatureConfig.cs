/*
 * Serializable feature config with an enabled flag and placement id.
 */
using System;

namespace Raltero.Modules.WatchAndEarn
{
   [Serializable]
   public class WatchEarnFeatureConfig
   {
      public bool enabled { get; set; }
      public string placementId { get; set; }
   }
}
