using UnityEngine;

namespace Raltero.Modules.Utility {
  // Order of this enum is important!!
  // Ratio16X9 is 0 because it's the most common
  // None is last because it indicates a custom, one-off ratio that will need custom code to scale correctly
  public enum AspectRatio {
    Ratio16X9, // Widescreen TV, Standard Smart Phone
    Ratio4X3, // iPads
    Ratio16X10, // Standard Laptop
    Ratio18X9, // Samsung 8 and S9
    Ratio3X2, // iPhone
    Ratio21X9, // LG V30
    /// <summary>
    /// Must stay last: it marks a ratio that needs custom scaling code, not a standard one.
    /// </summary>
    None, // Not a standard resolution
  }
}
