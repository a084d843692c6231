// Stand-in for TMPro (TextMesh Pro): TMP_Text, TextMeshProUGUI, TextMeshPro, TMP_InputField, TMP_Dropdown,
// TMP_FontAsset, TMP_SpriteAsset, TMP_TextInfo/TMP_LinkInfo, TMP_TextUtilities and the option enums.
// Text components keep their values; no glyphs are laid out, so nothing has a measured size or position.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft = 257, Top = 258, TopRight = 260, TopJustified = 264,
        Left = 513, Center = 514, Right = 516, Justified = 520,
        BottomLeft = 1025, Bottom = 1026, BottomRight = 1028, BottomJustified = 1032,
        BaselineLeft = 2049, Baseline = 2050, BaselineRight = 2052,
        MidlineLeft = 4097, Midline = 4098, MidlineRight = 4100,
        CaplineLeft = 8193, Capline = 8194, CaplineRight = 8196
    }

    [Flags]
    public enum FontStyles
    {
        Normal = 0, Bold = 1, Italic = 2, Underline = 4, LowerCase = 8, UpperCase = 16, SmallCaps = 32,
        Strikethrough = 64, Superscript = 128, Subscript = 256, Highlight = 512
    }

    public enum TextOverflowModes { Overflow = 0, Ellipsis = 1, Masking = 2, Truncate = 3, ScrollRect = 4, Page = 5, Linked = 6 }

    public class TMP_Asset : ScriptableObject { }

    public class TMP_FontAsset : TMP_Asset
    {
        public Material material { get; set; }
    }

    public class TMP_SpriteAsset : TMP_Asset { }

    public struct TMP_LinkInfo
    {
        internal string linkId;
        internal string linkText;
        public int linkTextfirstCharacterIndex;
        public int linkTextLength;

        public string GetLinkID() => linkId;
        public string GetLinkText() => linkText;
    }

    public class TMP_TextInfo
    {
        public int characterCount;
        public int linkCount;
        public TMP_LinkInfo[] linkInfo = new TMP_LinkInfo[0];
    }

    public abstract class TMP_Text : MaskableGraphic
    {
        private static readonly Regex Tag = new Regex("<[^>]*>");
        private static readonly Regex Link = new Regex("<link=\"?([^\">]*)\"?>(.*?)</link>", RegexOptions.Singleline);

        private string m_Text = string.Empty;
        private TMP_TextInfo m_TextInfo;

        public virtual string text
        {
            get { return m_Text; }
            set
            {
                m_Text = value ?? string.Empty;
                m_TextInfo = null;
            }
        }

        public void SetText(string sourceText) => text = sourceText;
        public void SetText(string sourceText, bool syncTextInputBox) => text = sourceText;

        public TMP_FontAsset font { get; set; }
        public virtual Material fontSharedMaterial { get; set; }
        public float fontSize { get; set; } = 36f;
        public float fontSizeMin { get; set; } = 18f;
        public float fontSizeMax { get; set; } = 72f;
        public bool enableAutoSizing { get; set; }
        public FontStyles fontStyle { get; set; }
        public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;
        public TextOverflowModes overflowMode { get; set; }
        public bool enableWordWrapping { get; set; } = true;
        public bool richText { get; set; } = true;
        public bool isRightToLeftText { get; set; }
        public float characterSpacing { get; set; }
        public float lineSpacing { get; set; }
        public int maxVisibleCharacters { get; set; } = 99999;
        public Vector4 margin { get; set; }
        public TMP_SpriteAsset spriteAsset { get; set; }
        public Color32 faceColor { get; set; } = new Color32(255, 255, 255, 255);
        public Color outlineColor { get; set; } = Color.black;
        public float outlineWidth { get; set; }
        public bool havePropertiesChanged { get; set; }

        /// <summary>No glyph layout here: no size is measured.</summary>
        public float preferredWidth => 0f;
        public float preferredHeight => 0f;
        /// <summary>
        /// Always false here, while TextMesh Pro reports true once the laid-out text no longer fits
        /// its rectangle.
        /// </summary>
        public bool isTextOverflowing => false;
        public Vector2 GetPreferredValues() => Vector2.zero;
        public Vector2 GetPreferredValues(string text) => Vector2.zero;

        /// <summary>The visible characters (tags removed) and the &lt;link&gt; tags of the text.</summary>
        public TMP_TextInfo textInfo
        {
            get
            {
                if (m_TextInfo != null)
                    return m_TextInfo;
                var info = new TMP_TextInfo();
                var links = new List<TMP_LinkInfo>();
                foreach (Match m in Link.Matches(m_Text))
                {
                    string before = richText ? Tag.Replace(m_Text.Substring(0, m.Index), "") : m_Text.Substring(0, m.Index);
                    string inner = Tag.Replace(m.Groups[2].Value, "");
                    links.Add(new TMP_LinkInfo
                    {
                        linkId = m.Groups[1].Value, linkText = inner,
                        linkTextfirstCharacterIndex = before.Length, linkTextLength = inner.Length
                    });
                }
                info.linkInfo = links.ToArray();
                info.linkCount = links.Count;
                // Every <...> span is removed before counting, so bracketed text that is not a
                // known tag is left out, while TextMesh Pro shows unknown tags as visible
                // characters; "<b>Hi</b>" counts 2 with richText on and 9 with it off.
                info.characterCount = (richText ? Tag.Replace(m_Text, "") : m_Text).Length;
                return m_TextInfo = info;
            }
        }

        /// <summary>
        /// Only drops the cached textInfo, so the next read parses the text again; TextMesh Pro
        /// regenerates the mesh and text info at once.
        /// </summary>
        public void ForceMeshUpdate(bool ignoreActiveState = false, bool forceTextReparsing = false) => m_TextInfo = null;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TextMeshPro : TMP_Text
    {
        public int sortingOrder { get; set; }
        public int sortingLayerID { get; set; }
        public Renderer renderer => GetComponent<Renderer>();
    }

    public static class TMP_TextUtilities
    {
        /// <summary>No glyph positions exist here, so no link is under any point: -1.</summary>
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera) => -1;
    }

    public class TMP_InputField : Selectable
    {
        public enum ContentType { Standard = 0, Autocorrected, IntegerNumber, DecimalNumber, Alphanumeric, Name, EmailAddress, Password, Pin, Custom }

        [Serializable]
        public class SubmitEvent : UnityEvent<string> { }

        [Serializable]
        public class OnChangeEvent : UnityEvent<string> { }

        [Serializable]
        public class SelectionEvent : UnityEvent<string> { }

        private string m_Text = string.Empty;

        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public SubmitEvent onSubmit { get; set; } = new SubmitEvent();
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
        public SelectionEvent onSelect { get; set; } = new SelectionEvent();
        public SelectionEvent onDeselect { get; set; } = new SelectionEvent();
        public Graphic placeholder { get; set; }
        public TMP_Text textComponent { get; set; }
        public int characterLimit { get; set; }
        public ContentType contentType { get; set; }
        public bool readOnly { get; set; }
        public bool isFocused { get; private set; }

        public string text
        {
            get { return m_Text; }
            set { Set(value, true); }
        }

        public void SetTextWithoutNotify(string input) => Set(input, false);

        private void Set(string value, bool sendCallback)
        {
            value = value ?? string.Empty;
            if (characterLimit > 0 && value.Length > characterLimit)
                value = value.Substring(0, characterLimit);
            if (m_Text == value)
                return;
            m_Text = value;
            if (textComponent != null)
                textComponent.text = value;
            if (sendCallback)
                onValueChanged.Invoke(value);
        }

        public void ActivateInputField()
        {
            // isFocused becomes true at once here, while TextMesh Pro's input field only activates
            // during its next update, so isFocused stays false until then.
            isFocused = true;
            onSelect.Invoke(m_Text);
        }

        /// <summary>Ends editing: raises onEndEdit (and onDeselect) with the text.</summary>
        public void DeactivateInputField(bool clearSelection = false)
        {
            if (!isFocused)
                return;
            isFocused = false;
            onEndEdit.Invoke(m_Text);
            onDeselect.Invoke(m_Text);
        }
    }

    public class TMP_Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public OptionData() { }
            public OptionData(string text) { this.text = text; }

            public string text { get; set; }
            public Sprite image { get; set; }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int> { }

        private int m_Value;

        public List<OptionData> options { get; set; } = new List<OptionData>();
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();
        public TMP_Text captionText { get; set; }

        public int value
        {
            get { return m_Value; }
            set
            {
                int v = options.Count == 0 ? 0 : Mathf.Clamp(value, 0, options.Count - 1);
                if (m_Value == v)
                    return;
                m_Value = v;
                RefreshShownValue();
                onValueChanged.Invoke(v);
            }
        }

        public void RefreshShownValue()
        {
            if (captionText != null)
                captionText.text = m_Value < options.Count ? options[m_Value].text ?? string.Empty : string.Empty;
        }

        public void AddOptions(List<string> options)
        {
            // The caption is not refreshed here, unlike TextMesh Pro's dropdown, which calls
            // RefreshShownValue after adding options.
            foreach (var o in options)
                this.options.Add(new OptionData(o));
        }

        public void ClearOptions()
        {
            options.Clear();
            m_Value = 0;
            RefreshShownValue();
        }
    }
}
