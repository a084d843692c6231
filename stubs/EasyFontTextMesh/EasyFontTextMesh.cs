// Stand-in for Easy Font (text mesh add-on): EasyFontTextMesh with its text, size and colours
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
    public string Text { get; set; } = "";
    public float Size { get; set; } = 16f;
    public Color FontColorTop { get; set; } = Color.white;
    public Color FontColorBottom { get; set; } = Color.white;
    public Color OutlineColor { get; set; } = Color.black;
}
