/*
 * Sets the attached transform's local position and scale once on Start, using the first config
 * whose AspectRatio equals DeviceAspectRatio.CurrentAspectRatio. Each config holds arrays, but
 * only the first Position entry and the first Scale entry are applied.
 */
using System.Linq;
using UnityEngine;

namespace Raltero.Modules.Utility
{
    [ExecuteInEditMode]
    public class AspectRatioAdaptation : MonoBehaviour
    {
        [SerializeField] private bool _forceUpdateEveryFrameInEditor = false;
        [SerializeField] private AspectRatioConfig[] _aspectRatioConfigs;

        private void Start()
        {
            UpdateParams();
        }

        private void UpdateParams()
        {
            UpdateTransform();
        }

        private void UpdateTransform()
        {
            AspectRatioConfig aspectRatioConfig = GetAspectRatioConfig(DeviceAspectRatio.CurrentAspectRatio);

            // When no config matches the current ratio, the transform is left as it is.
            if (aspectRatioConfig == null || transform == null)
            {
                return;
            }

            // An empty array skips that property, so a config can set position only, scale only,
            // or neither.
            if (aspectRatioConfig.Position.Length > 0)
            {
                transform.localPosition = aspectRatioConfig.Position[0];
            }

            if (aspectRatioConfig.Scale.Length > 0)
            {
                transform.localScale = aspectRatioConfig.Scale[0];
            }
        }

        /// <summary>
        /// FirstOrDefault returns null when nothing matches. When several configs share a ratio,
        /// the first one in the array wins.
        /// </summary>
        private AspectRatioConfig GetAspectRatioConfig(AspectRatio aspectRatio) =>
                _aspectRatioConfigs.FirstOrDefault(aspectRatioConfig => aspectRatioConfig.AspectRatio == aspectRatio);
    }
}
