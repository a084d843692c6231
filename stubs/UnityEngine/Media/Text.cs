// Stand-in for UnityEngine (Unity engine) text assets and 3D text: Font, TextMesh, TextAnchor, FontStyle,
// HorizontalWrapMode, VerticalWrapMode. No glyphs are rendered.
namespace UnityEngine
{
    /// <summary>
    /// TextMesh only keeps its values; changing text or font builds no mesh and changes no bounds.
    /// </summary>
    public enum TextAnchor
    {
        UpperLeft = 0, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
    }

    public enum FontStyle { Normal = 0, Bold = 1, Italic = 2, BoldAndItalic = 3 }

    public enum HorizontalWrapMode { Wrap = 0, Overflow = 1 }

    public enum VerticalWrapMode { Truncate = 0, Overflow = 1 }

    public class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }

        public int fontSize { get; set; }
        public Material material { get; set; }
    }

    public class TextMesh : Component
    {
        public string text { get; set; } = string.Empty;
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public float characterSize { get; set; } = 1f;
        public TextAnchor anchor { get; set; }
        public TextAlignment alignment { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public enum TextAlignment { Left = 0, Center = 1, Right = 2 }
}
