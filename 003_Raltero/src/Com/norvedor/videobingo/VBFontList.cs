/*
 * Holds an array of Font assets, set in the Inspector, for other components to read.
 */
using UnityEngine;

namespace com.norvedor.videobingo {
    public class VBFontList : MonoBehaviour
    {
        public Font[] _VBFonts;
    }
}
