/*
 * Sets a float shader property on an Image's rendering material to value every frame, and writes
 * back the value read at Start when the component is destroyed. Because of ExecuteAlways, Start,
 * Update and OnDestroy also run in edit mode, so the restore in OnDestroy is what returns the
 * material to its earlier value.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Raltero.Modules.UI
{
    [ExecuteAlways]
    public class UpdateImageShaderFloatParameter : MonoBehaviour
    {
        [SerializeField] private Image targetImage;
        [SerializeField] private string parameterName;
        
        [SerializeField] private float value;
        [SerializeField] private float _initialValue;

        private void Start()
        {
            // materialForRendering can differ from the Image's assigned material when masking or
            // other modifiers are applied, so the value is read from the material actually drawn.
            _initialValue = targetImage.materialForRendering.GetFloat(parameterName);
        }

        private void OnDestroy()
        {
            targetImage.materialForRendering.SetFloat(parameterName, _initialValue);    
        }

        private void Update()
        {
            targetImage.materialForRendering.SetFloat(parameterName, value);
        }
    }
}
