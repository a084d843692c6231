/*
 * Writes parameterValue into a Vector2 shader property every frame, in play mode and in edit mode.
 * The target can be an Image's rendering material, a SpriteRenderer's shared material, or both.
 * Start records the initial value from the Image if one is set, otherwise from the sprite, and
 * OnDestroy writes that value back through the same update path.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Raltero.Modules.UI
{
    [ExecuteAlways]
    public class UpdateImageShaderVector2Parameter : MonoBehaviour
    {
        /// <summary>
        /// Stays zero when neither target is set at Start. When both are set, only the Image's
        /// value is recorded, and OnDestroy restores that value to both targets.
        /// </summary>
        private Vector2 _initialValue = Vector2.zero;

        [SerializeField] private Image targetImage;
        [SerializeField] private SpriteRenderer _targetSprite;
        [SerializeField] private string parameterName;
        public Vector2 parameterValue;

        private void Start()
        {
            if (targetImage != null)
            {
                // GetVector returns a Vector4 and the implicit conversion keeps only x and y;
                // SetVector later writes z and w as zero.
                _initialValue = targetImage.materialForRendering.GetVector(parameterName);
            }
            else if (_targetSprite != null)
            {
                _initialValue = _targetSprite.sharedMaterial.GetVector(parameterName);                
            }
        }

        private void OnDestroy()
        {
            parameterValue = _initialValue;
            UpdateValues();
        }

        private void UpdateValues()
        {
            if (targetImage != null)
            {
                targetImage.materialForRendering.SetVector(parameterName, parameterValue);
            }
            
            if (_targetSprite != null)
            {
                // sharedMaterial is shared by every renderer using that material, so the change
                // shows on all of them and, in edit mode, can remain in the material asset.
                _targetSprite.sharedMaterial.SetVector(parameterName, parameterValue);
            }
        }

        private void Update()
        {
            UpdateValues();
        }
    }
}
