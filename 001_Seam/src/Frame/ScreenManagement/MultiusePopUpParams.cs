/*
 * Immutable bundle of texts, callbacks and layout flags handed to a multiuse popup view; every
 * field is readonly and set once in the constructor.
 */
using System;
using UnityEngine;

namespace Frame.ScreenManagement
{
    public class MultiusePopUpParams
    {
        /// <summary>
        /// Chooses the popup layout from MultiusePopUpView.PopUpType.
        /// </summary>
        public readonly MultiusePopUpView.PopUpType Type;
        public readonly string Title;
        public readonly string Text;
        /// <summary>
        /// InputText is the starting text of the input field, and InputTextPlaceholder is its
        /// placeholder; both default to empty strings.
        /// </summary>
        public readonly string InputText;
        public readonly string InputTextPlaceholder;
        public readonly string FootNote;
        public readonly string NegativeButtonText;
        public readonly string PositiveButtonText;
        public readonly string SmallButton1Text;
        public readonly string SmallButton2Text;
        /// <summary>
        /// A required constructor argument that may still be passed as null.
        /// </summary>
        public readonly GameObject MiddleGameObject;
        /// <summary>
        /// Every button, close and input callback defaults to null, so any of them may be missing.
        /// </summary>
        public readonly Action NegativeButtonClicked;
        public readonly Action PositiveButtonClicked;
        public readonly Action SmallButton1Clicked;
        public readonly Action SmallButton2Clicked;
        public readonly Action CloseButtonClicked;
        public readonly Action Closed;
        /// <summary>
        /// Receives a string, unlike the other callbacks, which take no arguments.
        /// </summary>
        public readonly Action<string> InputTextCallback;
        /// <summary>
        /// HasSeparatedCloseButton and CloseOnClick default to true, while RightButtonGrows and
        /// ShowFaceoffAlways default to false.
        /// </summary>
        public readonly bool HasSeparatedCloseButton;
        public readonly bool CloseOnClick;
        public readonly bool RightButtonGrows;
        /// <summary>
        /// Defaults to null like the other callbacks.
        /// </summary>
        public readonly Action RightCancelAction;
        public readonly bool ShowFaceoffAlways;
        
        /// <summary>
        /// The first eight arguments are required, in the order type, title, text, negative and
        /// positive button texts, both small button texts, then the middle object. The rest are
        /// optional and come in a different order from the fields. For example, footnote follows
        /// hasSeparatedCloseButton, and closeButtonClicked comes after both. Callers passing
        /// optional values by position must follow this parameter order, so naming them is the
        /// simpler choice.
        /// </summary>
        public MultiusePopUpParams(MultiusePopUpView.PopUpType type, 
                                        string title, 
                                        string text, 
                                        string negativeButtonText, 
                                        string positiveButtonText, 
                                        string smallButton1Text, 
                                        string smallButton2Text, 
                                        GameObject middleGameObject, 
                                        Action negativeButtonClicked = null, 
                                        Action positiveButtonClicked = null, 
                                        Action smallButton1Clicked = null,
                                        Action smallButton2Clicked = null, 
                                        Action closed = null, 
                                        bool hasSeparatedCloseButton = true, 
                                        string footnote = "",
                                        Action closeButtonClicked = null, 
                                        string inputText = "", 
                                        string inputTextPlaceholder = "", 
                                        Action<string> inputTextCallback = null,
                                        bool closeOnClick = true,
                                        bool rightButtonGrows = false,
                                        Action rightCancelAction = null,
                                        bool showFaceoffAlways = false)
        {
            Type = type;
            Title = title;
            Text = text;
            // The footnote defaults to an empty string, not null.
            FootNote = footnote;
            NegativeButtonText = negativeButtonText;
            PositiveButtonText = positiveButtonText;
            SmallButton1Text = smallButton1Text;
            SmallButton2Text = smallButton2Text;
            MiddleGameObject = middleGameObject;

            NegativeButtonClicked = negativeButtonClicked;
            PositiveButtonClicked = positiveButtonClicked;
            SmallButton1Clicked = smallButton1Clicked;
            SmallButton2Clicked = smallButton2Clicked;
            CloseButtonClicked = closeButtonClicked;
            Closed = closed;
            
            InputText = inputText;
            InputTextPlaceholder = inputTextPlaceholder;
            InputTextCallback = inputTextCallback;

            HasSeparatedCloseButton = hasSeparatedCloseButton;
            CloseOnClick = closeOnClick;
            RightButtonGrows = rightButtonGrows;
            RightCancelAction = rightCancelAction;
            ShowFaceoffAlways = showFaceoffAlways;
        }
    }
}
