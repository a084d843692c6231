/*
 * Creatable asset holding one int, listed under Configurable/Int in the asset menu.
 */
using UnityEngine;

namespace Frame.Configurable
{
    [CreateAssetMenu(fileName = "New Configurable Int", menuName = "Configurable/Int")]
    public class ConfigurableInt : ConfigurableObject<int>
    {
    }
}
