/*
 * Creatable asset holding one string, listed under Configurable/String in the asset menu.
 */
using UnityEngine;

namespace Frame.Configurable
{
    [CreateAssetMenu(fileName = "New Configurable String", menuName = "Configurable/String")]
    public class ConfigurableString : ConfigurableObject<string>
    {
    }
}
