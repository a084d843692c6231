/*
 * Swaps a UISprite between normal, hover, pressed and disabled sprite names as NGUI hover and
 * press messages arrive; it also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/Image Button Extended")]
public class UIImageButtonExtended : MonoBehaviour
{
    public UISprite target;
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;

    private bool _disabled = false;

    /// <summary>
    /// Setting this applies a sprite at once: the disabled one, or hover or normal depending on
    /// whether the object is currently highlighted.
    /// </summary>
    public bool disabled
    {
        get
        {
            return _disabled;
        }
        set
        {
            _disabled = value;

            if (value)
            {
                target.spriteName = disabledSprite;
            }
            else
            {
                target.spriteName = (UICamera.IsHighlighted(gameObject)) ? hoverSprite : normalSprite;
            }
        }
    }

    void OnEnable()
    {
        if (target != null)
        {
            target.spriteName = _disabled ? disabledSprite : (UICamera.IsHighlighted(gameObject)) ? hoverSprite : normalSprite;
        }
    }

    void Start()
    {
        // Falls back to the first UISprite on this object or its children.
        if (target == null) target = GetComponentInChildren<UISprite>();
    }

    void OnHover(bool isOver)
    {
        // Ignored while disabled, while the component is off, or when there is no target;
        // MakePixelPerfect resizes the sprite to match its new image.
        if (!_disabled && enabled && target != null)
        {
            target.spriteName = (isOver) ? hoverSprite : normalSprite;
            target.MakePixelPerfect();
        }
    }

    void OnPress(bool pressed)
    {
        if (!_disabled && enabled && target != null)
        {
            target.spriteName = (pressed) ? pressedSprite : normalSprite;
            target.MakePixelPerfect();
        }
    }
}
