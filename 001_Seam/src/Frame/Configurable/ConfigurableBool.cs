/*
 * Creatable asset holding one bool, listed under Configurable/Bool in the asset menu.
 */
using UnityEngine;

namespace Frame.Configurable
{
    [CreateAssetMenu(fileName = "New Configurable Bool", menuName = "Configurable/Bool")]
    public class ConfigurableBool : ConfigurableObject<bool>
    {
    }
}
