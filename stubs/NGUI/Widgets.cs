// Stand-in for NGUI (UI toolkit): UIWidget, UILabel, UISprite, UISlicedSprite, UITexture, UIAtlas, UIFont, UIAnchor, UIRoot
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>Base of everything NGUI draws: a colour (with alpha) and a pivot.</summary>
public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    [SerializeField] private Color mColor = Color.white;
    [SerializeField] private Pivot mPivot = Pivot.Center;
    private bool mChanged = true;

    public Color color
    {
        get { return mColor; }
        set { if (mColor != value) { mColor = value; mChanged = true; } }
    }

    public float alpha
    {
        get { return mColor.a; }
        set { Color c = mColor; c.a = value; color = c; }
    }

    public Pivot pivot
    {
        get { return mPivot; }
        set { if (mPivot != value) { mPivot = value; mChanged = true; } }
    }

    /// <summary>True until the widget has been redrawn after a change.</summary>
    public bool hasChanged => mChanged;

    public void MarkAsChanged() { mChanged = true; }
}

public class UILabel : UIWidget
{
    [SerializeField] private string mText = "";
    [SerializeField] private UIFont mFont;
    [SerializeField] private int mLineWidth;

    public string text
    {
        get { return mText; }
        set { string v = value ?? ""; if (mText != v) { mText = v; MarkAsChanged(); } }
    }

    public UIFont font
    {
        get { return mFont; }
        set { mFont = value; MarkAsChanged(); }
    }

    /// <summary>Maximum line width in pixels, 0 for no limit.</summary>
    public int lineWidth
    {
        get { return mLineWidth; }
        set { mLineWidth = value; MarkAsChanged(); }
    }
}

public class UISprite : UIWidget
{
    [SerializeField] private UIAtlas mAtlas;
    [SerializeField] private string mSpriteName;

    public UIAtlas atlas
    {
        get { return mAtlas; }
        set { mAtlas = value; MarkAsChanged(); }
    }

    public string spriteName
    {
        get { return mSpriteName; }
        set { if (mSpriteName != value) { mSpriteName = value; MarkAsChanged(); } }
    }

    /// <summary>Sizes the widget to its sprite's pixels; the stand-in has no sprite pixels, so it only marks the change.</summary>
    public virtual void MakePixelPerfect() { MarkAsChanged(); }
}

public class UISlicedSprite : UISprite
{
}

public class UITexture : UIWidget
{
    public Texture mainTexture { get; set; }
}

/// <summary>A sprite sheet. A reference atlas forwards to its replacement.</summary>
public class UIAtlas : MonoBehaviour
{
    public UIAtlas replacement;
    [SerializeField] private Texture mTexture;

    public Texture texture
    {
        get { return replacement != null ? replacement.texture : mTexture; }
        set { mTexture = value; }
    }
}

/// <summary>A bitmap font. A reference font forwards to its replacement.</summary>
public class UIFont : MonoBehaviour
{
    public enum SymbolStyle { None, Uncolored, Colored }

    public UIFont replacement;

    /// <summary>Line height in pixels; each glyph is taken as advancing half a line height.</summary>
    public int size = 16;

    /// <summary>
    /// Width and height in pixels of the text as printed: the longest line times the glyph advance,
    /// by the number of lines. With encoding on, colour codes such as [ff0000] and [-] take no room.
    /// </summary>
    public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle)
    {
        if (replacement != null) return replacement.CalculatePrintedSize(text, encoding, symbolStyle);
        if (string.IsNullOrEmpty(text)) return Vector2.zero;
        if (encoding) text = Regex.Replace(text, @"\[(?:[0-9a-fA-F]{6}|-)\]", "");
        string[] lines = text.Split('\n');
        int longest = 0;
        foreach (string line in lines) if (line.Length > longest) longest = line.Length;
        return new Vector2(longest * size * 0.5f, lines.Length * size);
    }
}

/// <summary>Keeps its object anchored to a side of the screen, shifted by relativeOffset (a fraction of the screen).</summary>
public class UIAnchor : MonoBehaviour
{
    public Vector2 relativeOffset = Vector2.zero;
}

public class UIRoot : MonoBehaviour
{
}
