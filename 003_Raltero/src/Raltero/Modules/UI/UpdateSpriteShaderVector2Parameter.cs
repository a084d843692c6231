/*
 * Writes parameterValue into a Vector2 shader property of a SpriteRenderer's shared material every
 * frame, in edit mode as well, and writes back the value captured at Start when destroyed. Because
 * sharedMaterial is used, every renderer sharing that material shows the change.
 */
using UnityEngine;

namespace Raltero.Modules.UI
{
    [ExecuteAlways]
    public class UpdateSpriteShaderVector2Parameter : MonoBehaviour
    {
        private Vector2 _initialValue = Vector2.zero;

        [SerializeField] private SpriteRenderer _targetSprite;

        [SerializeField] private string parameterName;
        public Vector2 parameterValue;

        private void Start()
        {
            // Only x and y of the Vector4 returned by GetVector are kept; the restore writes z and
            // w as zero.
            _initialValue = _targetSprite.sharedMaterial.GetVector(parameterName);
        }

        private void OnDestroy()
        {
            parameterValue = _initialValue;
            UpdateValues();
        }

        private void UpdateValues()
        {
            _targetSprite.sharedMaterial.SetVector(parameterName, parameterValue);
        }

        private void Update()
        {
            UpdateValues();
        }
    }
}
