/*
 * Bundles a GameObject with a bool and an int flag for animation callbacks.
 */
using UnityEngine;
using com.norvedor.videobingo;

public class LegacyAnimVO : ILegacyAnimVO {
    public GameObject go { get; set; }
    public bool boolFlag { get; set; }
    public int intFlag { get; set; }

}
