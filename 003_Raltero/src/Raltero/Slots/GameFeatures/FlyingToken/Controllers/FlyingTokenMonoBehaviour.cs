/*
 * Empty component added to a new GameObject so FlyingTokenController can run coroutines and parent
 * tokens.
 */
using UnityEngine;

namespace Raltero.Slots.GameFeatures.FlyingToken.Controllers
{
    public class FlyingTokenMonoBehaviour : MonoBehaviour
    {
    }
}
