// Stand-in for NGUI (UI toolkit): UICamera, UIButtonColor, UIButton, UICheckbox, UISpriteAnimation
using UnityEngine;

/// <summary>NGUI's event camera: sends OnHover/OnPress/OnClick to the object under the touch and tracks which one is hovered.</summary>
public class UICamera : MonoBehaviour
{
    /// <summary>The object the pointer is over, or null.</summary>
    public static GameObject hoveredObject;

    public static bool IsHighlighted(GameObject go) => go != null && hoveredObject == go;
}

/// <summary>Tints tweenTarget's widgets with the hover/pressed colours.</summary>
public class UIButtonColor : MonoBehaviour
{
    public GameObject tweenTarget;
    public Color hover = new Color(0.88f, 0.88f, 0.88f, 1f);
    public Color pressed = new Color(0.72f, 0.72f, 0.72f, 1f);
    public float duration = 0.2f;

    private Color mDefaultColor = Color.white;
    private bool mStarted;

    public Color defaultColor
    {
        get { Init(); return mDefaultColor; }
        set { mDefaultColor = value; }
    }

    protected virtual void Awake()
    {
        Init();
    }

    private void Init()
    {
        if (mStarted) return;
        mStarted = true;
        if (tweenTarget == null) tweenTarget = gameObject;
        UIWidget w = tweenTarget.GetComponent<UIWidget>();
        if (w != null) mDefaultColor = w.color;
    }

    protected void SetColor(Color c)
    {
        Init();
        if (tweenTarget == null) return;
        UIWidget w = tweenTarget.GetComponent<UIWidget>();
        if (w != null) w.color = c;
    }

    public virtual void OnHover(bool isOver)
    {
        if (enabled) SetColor(isOver ? hover : defaultColor);
    }

    public virtual void OnPress(bool isPressed)
    {
        if (enabled) SetColor(isPressed ? pressed : (UICamera.IsHighlighted(gameObject) ? hover : defaultColor));
    }
}

/// <summary>A button: a collider-driven press target that greys out when disabled.</summary>
public class UIButton : UIButtonColor
{
    public Color disabledColor = Color.grey;
    private bool mEnabled = true;

    /// <summary>Whether the button takes presses: the state of its collider when it has one.</summary>
    public bool isEnabled
    {
        get
        {
            Collider col = GetComponent<Collider>();
            return col != null ? col.enabled && enabled : mEnabled && enabled;
        }
        set
        {
            mEnabled = value;
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
            UpdateColor(value);
        }
    }

    public void UpdateColor(bool shouldBeEnabled)
    {
        SetColor(shouldBeEnabled ? defaultColor : disabledColor);
    }
}

public class UICheckbox : MonoBehaviour
{
    public bool isChecked;
}

/// <summary>Cycles a sprite through frames; Reset goes back to the first frame.</summary>
public class UISpriteAnimation : MonoBehaviour
{
    private int mIndex;

    public void Reset()
    {
        mIndex = 0;
    }
}
