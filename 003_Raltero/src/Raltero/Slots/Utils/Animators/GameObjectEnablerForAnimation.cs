using UnityEngine;

namespace Raltero.Slots.Utils.Animators
{
    /// <summary>
    /// This class is for using in animator and enable or disable a gameobject during an animation
    /// </summary>
    public class GameObjectEnablerForAnimation : MonoBehaviour
    {
        public GameObject gameObject;

        /// <summary>
        /// Meant to be called from animation events; it acts on the serialized target object, not
        /// necessarily on this component's own object.
        /// </summary>
        public void EnableGameObject()
        {
            gameObject.SetActive(true);
        }

        public void DisableGameObject()
        {
            gameObject.SetActive(false);
        }
    }
}
