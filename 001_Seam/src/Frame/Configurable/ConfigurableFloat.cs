/*
 * Creatable asset holding one float, listed under Configurable/Float in the asset menu.
 */
using UnityEngine;

namespace Frame.Configurable
{
    [CreateAssetMenu(fileName = "New Configurable Float", menuName = "Configurable/Float")]
    public class ConfigurableFloat : ConfigurableObject<float>
    {
    }
}
