/*
 * Scales a popup uniformly so the target size fits the base reference box. If the screen is wider
 * than the base aspect, heights are matched; otherwise widths are. Example: base 1920×1080 on a
 * 2400×1080 screen with target height 540 gives 1080 / 540 = 2, times scaleMultiplier.
 */
using UnityEngine;
using SwrveUnity.Messaging;

namespace Raltero.Modules.Messaging.Swrve{

public class SwrvePopupScaler : MonoBehaviour
{
    [SerializeField]
    private int baseWidth;
    [SerializeField]
    private int baseHeight;
	[SerializeField]
	private float scaleMultiplier = 1f;

	public void Scale(Point targetSize)
    {
        var AspectRatio = (float)baseWidth / baseHeight;
        var TargetScaleRatio = (float)Screen.width / Screen.height;
        float scale = 1f;
        if (AspectRatio < TargetScaleRatio)
        {
            scale = (float)baseHeight / targetSize.Y;
        }
        else
        {
            scale = (float)baseWidth / targetSize.X;
        }

        scale *= scaleMultiplier;
        var transform = GetComponent<RectTransform>();
        transform.localScale = new Vector3(scale, scale, scale);
    }
}}
