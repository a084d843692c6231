/*
 * Creatable asset holding one Vector2, listed under Configurable/Vector2 in the asset menu.
 */
using UnityEngine;

namespace Frame.Configurable
{
    [CreateAssetMenu(fileName = "New Configurable Vector2", menuName = "Configurable/Vector2")]
    public class ConfigurableVector2 : ConfigurableObject<Vector2>
    {
    }
}
