/*
 * Carries a GameObject with one bool flag and one int flag.
 */
using UnityEngine;

namespace com.norvedor.videobingo
{
    public interface ILegacyAnimVO
    {
        GameObject go { get; set; }
        bool boolFlag { get; set; }
        int intFlag { get; set; }
    }
}
