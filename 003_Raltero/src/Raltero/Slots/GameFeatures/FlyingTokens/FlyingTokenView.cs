/*
 * Declares an empty MonoBehaviour that adds no data or behaviour of its own.
 */
using UnityEngine;

namespace Raltero.Slots.GameFeatures.FlyingTokens
{
    public class FlyingTokenView : MonoBehaviour
    {
        
    }
}
