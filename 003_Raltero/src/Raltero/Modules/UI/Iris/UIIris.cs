/*
 * Iris transition view that plays an open or close animator state at a given speed, after pointing
 * the shader's center parameter at a screen position. _open starts as true, so the first call that
 * has any effect is Close. Each method returns early when the iris is already in its target state,
 * so repeating Open or Close does not restart the animation. Both methods reactivate the object,
 * and Hide deactivates it without changing _open.
 */
using UnityEngine;

namespace Raltero.Modules.UI.Iris
{
    public class UIIris : MonoBehaviour
    {
        [SerializeField] private Animator animator;
        [SerializeField] private string openIrisState;
        [SerializeField] private string closeIrisState;
        [SerializeField] private UpdateImageShaderVector2Parameter irisCenterControl;
        private bool _open = true;
        
        
        public void Open(float speed, Vector2 screenPosition)
        {
            if (_open)
            {
                return;
            }
            
            _open = true;
            // Reactivated before setting the parameter and playing the animation, because Hide may
            // have turned the object off.
            gameObject.SetActive(true);
            irisCenterControl.parameterValue = screenPosition;
            animator.speed = speed;
            animator.Play(openIrisState);
        }
        
        public void Close(float speed, Vector2 screenPosition)
        {
            if (!_open)
            {
                return;
            }
            
            _open = false;
            gameObject.SetActive(true);
            irisCenterControl.parameterValue = screenPosition;
            animator.speed = speed;
            animator.Play(closeIrisState);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
