/*
 * Sets a float property on a SpriteRenderer's material to _value every frame, in edit mode too,
 * and restores the value read at Start when destroyed. It uses the material property, which gives
 * this renderer its own material instance rather than editing the shared one.
 */
using UnityEngine;

namespace Raltero.Modules.UI
{
    [ExecuteAlways]
    public class UpdateSpriteShaderFloatParameter : MonoBehaviour
    {
        [SerializeField] private SpriteRenderer _targetSprite;

        [SerializeField] private string _parameterName;

        [SerializeField] private float _value;

        private float _initialValue;

        private void Start()
        {
            _initialValue = _targetSprite.material.GetFloat(_parameterName);
        }

        private void OnDestroy()
        {
            _targetSprite.material.SetFloat(_parameterName, _initialValue);          
        }

        private void Update()
        {
            _targetSprite.material.SetFloat(_parameterName, _value);
        }
    }
}
