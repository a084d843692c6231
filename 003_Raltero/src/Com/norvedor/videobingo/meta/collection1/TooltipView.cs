/*
 * A tooltip view that finds its background image and text by child name. SetText sizes the text
 * box and the background around the text. ShowAnimate fades the tooltip in, and HideQuick hides it
 * at once.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.collection1
{
    public class TooltipView : VBSceneView
    {
        private static string NAME_BACKGROUND = "Background";
        private static string NAME_TEXT = "Text";

        Image _bg;
        Text _text;
        RectTransform _bgRect;
        RectTransform _txtRect;

        internal Image BgImage
        {
            get { return _bg; }
        }

        internal Text ToolText
        {
            get { return _text; }
        }

        public override bool InitView()
        {
            // The direct children must be named "Background" and "Text". If one is missing, Find
            // returns null and GetComponent throws.
            _bg = transform.Find(NAME_BACKGROUND).GetComponent<Image>();
            _text = transform.Find(NAME_TEXT).GetComponent<Text>();
            _bgRect = _bg.gameObject.GetComponent<RectTransform>();
            _txtRect = _text.gameObject.GetComponent<RectTransform>();
            return base.InitView();
        }

        internal void ShowQuick()
        {
            gameObject.SetActive(true);
        }

        internal void HideQuick()
        {
            gameObject.SetActive(false);
        }

        internal void SetText(string text)
        {
            _text.text = text;
            // The text box width is set to the text's preferred width, and its height is kept. The
            // background gets 10 units of extra width and 5 of extra height. For example, a
            // preferred size of 120 by 20 gives a 130 by 25 background.
            _txtRect.sizeDelta = new Vector2(_text.preferredWidth, _txtRect.rect.height);
            _bgRect.sizeDelta = new Vector2(_text.preferredWidth + 10, _text.preferredHeight + 5);
        }

        internal void ShowAnimate()
        {
            ShowQuick();
            // Fades alpha from 0 to 1 over 0.3 seconds, with no completion callback.
            MetaUtility.AnimateAlpha(gameObject, 0f, 1f, 0.3f, null,
                LeanTweenType.easeOutCirc);
        }

        public override void Cleanup()
        {
            try
            {
                // This destroys only the background Image component, not its game object.
                Destroy(_bg);
                base.Cleanup();
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[TooltipView]: Cleanup: Error", e));
            }
        }
    }
}
