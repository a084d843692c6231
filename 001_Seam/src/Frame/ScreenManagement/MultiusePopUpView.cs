/*
 * Drives one configurable popup prefab from a MultiusePopUpParams object. SetParams stores the
 * params, fires a show signal and sets Type. Setting Type toggles the optional buttons and input
 * field, picks the button the back key presses and chooses a layout. SetParams then fills the
 * texts, reparents an optional middle object and raises the canvas sorting order. Click listeners
 * are attached once in Awake and read _currentParams only when clicked, so the last SetParams
 * decides the texts and callbacks. Each click fires a MultiusePopupButtonClickedSignal, may start
 * closing through the base class, then runs the caller's callback. OnDestroy runs the Closed
 * callback.
 */
using System;
using Frame.Analytics;
using Frame.EventBus;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Zenject;

namespace Frame.ScreenManagement
{
    public class MultiusePopUpView : PopupScreenView
    {
        /// <summary>
        /// Static, so every instance shares it. SetParams increments it and then adds it to that
        /// popup's canvas sorting order. When prefabs start at the same order, each newly
        /// configured popup therefore sorts above those configured before it: with a base order of
        /// 10, the first popup ends at 11 and the second at 12.
        /// </summary>
        private static int _currentLayer;
        
        
        [SerializeField]
        private Canvas _canvas;
        [SerializeField]
        private PopupLayoutParams _adLayout;
        [SerializeField]
        private PopupLayoutParams _onlyTextLayout;
        
        /// <summary>
        /// Assigned by injection in Init. SetParams and every click handler fire signals on it, so
        /// injection must happen before either runs.
        /// </summary>
        private SignalBus _bus;

        [Space(20), Header("GameObjects:"),SerializeField]
        private GameObject contentGroup;
        [SerializeField]
        private GameObject popUpTitle;
        [SerializeField]
        private GameObject popUpTextArea;
        [SerializeField]
        private GameObject popUpInputText;
        [SerializeField]
        private GameObject popUpFootNote;
        [SerializeField]
        private GameObject gameObjectContainer;
        [SerializeField]
        private Button buttonNegative;
        [SerializeField]
        private Button buttonPositive;
        [SerializeField]
        private Button buttonSmall1;
        [SerializeField]
        private Button buttonSmall2;
        
        private PopUpType _currentType;
        /// <summary>
        /// Read by UpdatePopupType, the click handlers and OnDestroy; it holds whatever SetParams
        /// assigned last.
        /// </summary>
        private MultiusePopUpParams _currentParams;

        [Inject]
        private void Init(SignalBus bus)
        {
            _bus = bus;
        }
        
        /// <summary>
        /// Setting Type re-applies button visibility, the back-key mapping and the layout
        /// immediately.
        /// </summary>
        public PopUpType Type
        {
            get { return _currentType; }
            set
            {
                _currentType = value;
                UpdatePopupType();
            }
        }

        /// <summary>
        /// Listeners are attached once per instance here, not in SetParams, so they survive
        /// repeated SetParams calls. CleanButtons removes them, and nothing in this class adds them
        /// again afterwards.
        /// </summary>
        private void Awake()
        {
            Optional(buttonNegative)?.onClick.AddListener(() =>
            {
                _bus.Fire(new MultiusePopupButtonClickedSignal() { buttonName = _currentParams.NegativeButtonText, message = _currentParams.Text });
                // Only the negative handler strips listeners before closing, so a second click
                // cannot fire the signal again while the popup closes. The popup is closed before
                // the caller's callback runs, so a callback that opens another popup sees this one
                // already closing.
                if(_currentParams.CloseOnClick)
                {
                    CleanButtons();
                    Close();
                }
                _currentParams.NegativeButtonClicked?.Invoke();
            });
            // Close only starts the outro or queues a Destroy, and Unity destroys objects at the
            // end of the frame at the earliest, so the input field can still be read below after
            // Close.
            Optional(buttonPositive)?.onClick.AddListener(() =>
            {   
                _bus.Fire(new MultiusePopupButtonClickedSignal() { buttonName = _currentParams.PositiveButtonText, message = _currentParams.Text });
                if(_currentParams.CloseOnClick)
                    Close();
                _currentParams.PositiveButtonClicked?.Invoke();
                // Passes the typed text to InputTextCallback after the positive callback has run;
                // the input field is active only for the TextInput type.
                _currentParams.InputTextCallback?.Invoke(popUpInputText.GetComponentInChildren<TMP_InputField>().text);
                
            });
            Optional(buttonSmall1)?.onClick.AddListener(() =>
            {
                _bus.Fire(new MultiusePopupButtonClickedSignal() { buttonName = _currentParams.SmallButton1Text, message = _currentParams.Text });
                if(_currentParams.CloseOnClick)
                    Close();
                _currentParams.SmallButton1Clicked?.Invoke();    
            
            });
            Optional(buttonSmall2)?.onClick.AddListener(() =>
            {
                _bus.Fire(new MultiusePopupButtonClickedSignal() { buttonName = _currentParams.SmallButton2Text, message = _currentParams.Text });
                if(_currentParams.CloseOnClick)
                    Close();
                _currentParams.SmallButton2Clicked?.Invoke();
            });
            // The separate close button closes whatever CloseOnClick says, and it reports the
            // fixed name CloseButton rather than a label from the params.
            Optional(CloseButton)?.onClick.AddListener(() =>
            {
                _bus.Fire(new MultiusePopupButtonClickedSignal() { buttonName = "CloseButton", message = _currentParams.Text });
                Close();
                _currentParams.CloseButtonClicked?.Invoke();
            });
        }

        /// <summary>
        /// Extends the base cleanup, which clears CloseButton and unhooks the back key, to the four
        /// content buttons. The base StartClosePopup calls this, so every Close path empties the
        /// listeners added in Awake.
        /// </summary>
        protected override void CleanButtons()
        {
            base.CleanButtons();
            Optional(buttonNegative)?.onClick.RemoveAllListeners();
            Optional(buttonPositive)?.onClick.RemoveAllListeners();
            Optional(buttonSmall1)?.onClick.RemoveAllListeners();
            Optional(buttonSmall2)?.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Used when a middle object is shown: applies the ad padding to the content group's
        /// VerticalLayoutGroup and the ad paragraph size to the text area.
        /// </summary>
        private void SetAdLayout()
        {
            if (contentGroup != null && contentGroup.GetComponent<VerticalLayoutGroup>() != null)
            {
                contentGroup.GetComponent<VerticalLayoutGroup>().padding.top = _adLayout.LayoutGroupTopPadding;
            }

            if (popUpTextArea != null)
            {
                popUpTextArea.GetComponent<RectTransform>().sizeDelta = _adLayout.ParagraphSize;
            }
        }

        /// <summary>
        /// Counterpart used when no middle object is given: applies the text-only padding and
        /// paragraph size.
        /// </summary>
        private void SetOnlyTextLayout()
        {
            if (contentGroup != null)
            {
                contentGroup.GetComponent<VerticalLayoutGroup>().padding.top = _onlyTextLayout.LayoutGroupTopPadding;
            }

            if (popUpTextArea != null)
            {
                popUpTextArea.GetComponent<RectTransform>().sizeDelta = _onlyTextLayout.ParagraphSize;
            }
        }

        /// <summary>
        /// The positive button is never hidden here. Each type decides whether the negative button,
        /// the two small buttons and the input field show. Unless a separate close button exists,
        /// each type also decides which visible button the back key clicks.
        /// </summary>
        private void UpdatePopupType()
        {
            switch (_currentType)
            {
                case PopUpType.OneButton:
                    Optional(buttonNegative)?.gameObject.SetActive(false);
                    Optional(buttonSmall1)?.gameObject.SetActive(false);
                    Optional(buttonSmall2)?.gameObject.SetActive(false);
                    Optional(popUpInputText)?.gameObject.SetActive(false);
                    if (!this._currentParams.HasSeparatedCloseButton)
                    {
                        SetMappedBackButton(this.buttonPositive);
                    }
                    break;
                case PopUpType.TwoButtons:
                    Optional(buttonNegative)?.gameObject.SetActive(true);
                    Optional(buttonSmall1)?.gameObject.SetActive(false);
                    Optional(buttonSmall2)?.gameObject.SetActive(false);
                    Optional(popUpInputText)?.gameObject.SetActive(false);
                    if (!this._currentParams.HasSeparatedCloseButton)
                    {
                        SetMappedBackButton(this.buttonNegative);
                    }
                    break;
                // Maps no back button, so the back key keeps whatever is already mapped; base
                // Start sets CloseButton when nothing else was mapped.
                case PopUpType.ThreeButtons:
                    Optional(buttonNegative)?.gameObject.SetActive(false);
                    Optional(buttonSmall1)?.gameObject.SetActive(true);
                    Optional(buttonSmall2)?.gameObject.SetActive(true);
                    Optional(popUpInputText)?.gameObject.SetActive(false);
                    break;
                case PopUpType.TextAndImage:
                    Optional(buttonNegative)?.gameObject.SetActive(false);
                    Optional(buttonSmall1)?.gameObject.SetActive(false);
                    Optional(buttonSmall2)?.gameObject.SetActive(false);
                    Optional(popUpInputText)?.gameObject.SetActive(false);
                    if (!this._currentParams.HasSeparatedCloseButton)
                    {
                        SetMappedBackButton(this.buttonPositive);
                    }
                    break;
                case PopUpType.ImageAndTwoButtons:
                    Optional(buttonNegative)?.gameObject.SetActive(true);
                    Optional(buttonSmall1)?.gameObject.SetActive(false);
                    Optional(buttonSmall2)?.gameObject.SetActive(false);
                    Optional(popUpInputText)?.gameObject.SetActive(false);
                    if (!this._currentParams.HasSeparatedCloseButton)
                    {
                        SetMappedBackButton(buttonPositive);
                    }
                    break;
                case PopUpType.TextInput:
                    Optional(buttonNegative)?.gameObject.SetActive(true);
                    Optional(buttonSmall1)?.gameObject.SetActive(false);
                    Optional(buttonSmall2)?.gameObject.SetActive(false);
                    Optional(popUpInputText)?.gameObject.SetActive(true);
                    if (!this._currentParams.HasSeparatedCloseButton)
                    {
                        SetMappedBackButton(this.buttonNegative);
                    }
                    break;
            }
            
            // The middle object alone picks the layout, whatever the type. When it is null, the
            // container is hidden and the text-only sizes apply; otherwise the container shows
            // with the ad sizes.
            if(_currentParams.MiddleGameObject == null)
            {
                gameObjectContainer.SetActive(false);
                SetOnlyTextLayout();
                return;
            }
            
            gameObjectContainer.SetActive(true);
            SetAdLayout();
        }

        /// <summary>
        /// The cast is unchecked, so a param of another type throws InvalidCastException. The show
        /// signal fires before any text is set.
        /// </summary>
        public override void SetParams(object param)
        {
            _currentParams = (MultiusePopUpParams)param;
            _bus.Fire(new MultiusePopupShowSignal()
            {
                message = _currentParams.Text
            });
            
            // Set only after _currentParams is assigned, because UpdatePopupType reads
            // HasSeparatedCloseButton and MiddleGameObject from it.
            Type = _currentParams.Type;
            if (popUpTitle != null)
                popUpTitle.GetComponent<TextMeshProUGUI>().text = _currentParams.Title;
            if (popUpTextArea != null)
                popUpTextArea.GetComponent<TextMeshProUGUI>().text = _currentParams.Text;
            if(popUpFootNote != null)
                popUpFootNote.GetComponent<TextMeshProUGUI>().text = _currentParams.FootNote;
            if (buttonPositive != null)
                buttonPositive.GetComponentInChildren<TextMeshProUGUI>().text = _currentParams.PositiveButtonText;
            // These buttons are looked up with includeInactive true, because UpdatePopupType may
            // already have deactivated them; the positive button is never deactivated there.
            if (buttonNegative != null)
                buttonNegative.GetComponentInChildren<TextMeshProUGUI>(true).text = _currentParams.NegativeButtonText;
            if (buttonSmall1 != null)
                buttonSmall1.GetComponentInChildren<TextMeshProUGUI>(true).text = _currentParams.SmallButton1Text;
            if (buttonSmall2 != null)
                buttonSmall2.GetComponentInChildren<TextMeshProUGUI>(true).text = _currentParams.SmallButton2Text;
            
            //SET INPUT TEXT
            if (popUpInputText != null)
            {
                // The lookup includes inactive children because the field is hidden for every type
                // except TextInput, yet it still receives its text and placeholder.
                var inputField = popUpInputText.GetComponentInChildren<TMP_InputField>(true);
                inputField.text = _currentParams.InputText;
                // The placeholder is set only when it is a TMP_Text; any other Graphic is left
                // unchanged.
                var placeholder = inputField.placeholder as TMP_Text;
                if (placeholder != null)
                {
                    placeholder.text = _currentParams.InputTextPlaceholder;
                }
            }

            // The close button shows only when the params ask for a separate one; otherwise the
            // back key goes to the button that UpdatePopupType mapped.
            Optional(CloseButton)?.gameObject.SetActive(_currentParams.HasSeparatedCloseButton);

            SetGameObjectContainerAsParentOf(_currentParams.MiddleGameObject);
            // Pre-increment: the counter is raised first and then added, so the first popup adds
            // 1, the second adds 2, and so on.
            _canvas.sortingOrder += ++_currentLayer;
        }

        /// <summary>
        /// Reparents the caller's object under the container. Its former world position becomes its
        /// local position inside the container, while its world rotation and its local scale are
        /// kept. An object at world (5, 0, 0) ends up at local (5, 0, 0) within the container.
        /// </summary>
        private void SetGameObjectContainerAsParentOf(GameObject content)
        {
            if (content != null)
            {
                var originalPosition = content.transform.position;
                var originalRotation = content.transform.rotation;
                var originalContentScale = content.transform.localScale;
                content.transform.SetParent(gameObjectContainer.transform);
                content.transform.localPosition = originalPosition;
                content.transform.rotation = originalRotation;
                content.transform.localScale = originalContentScale;
            }
        }

        /// <summary>
        /// Fires the closed signal before StartClosePopup, so listeners hear it even when an outro
        /// animation runs first; the popup is destroyed only later.
        /// </summary>
        private void Close()
        {
            _bus.Fire(new MultiusePopupClosedSignal() { message = _currentParams.Text });
            StartClosePopup();
        }

       
        /// <summary>
        /// Closed runs on every destroy, including one reached through the close animation, and it
        /// runs before the base raises PopupClosed.
        /// </summary>
        protected override void OnDestroy()
        {
            _currentParams.Closed?.Invoke();
            base.OnDestroy();
        }

        /// <summary>
        /// Inspector-set values for one layout: the top padding of the content layout group and the
        /// size given to the paragraph's RectTransform.
        /// </summary>
        [Serializable]
        public class PopupLayoutParams
        {
            public int LayoutGroupTopPadding;
            public Vector2 ParagraphSize;
        }

        public enum PopUpType
        {
            OneButton,
            TwoButtons,
            ThreeButtons,
            TextAndImage,
            ImageAndTwoButtons,
            TextInput,
        }

        /// <summary>
        /// UnityEngine.Object overloads the equality operators, so a destroyed or unassigned
        /// reference compares equal to null, but ?. checks only the real reference. This helper
        /// returns a true null in that case, so the ?. calls above skip such objects.
        /// </summary>
        private static T Optional<T>(T value) where T : UnityEngine.Object
        {
            return value != null ? value : default(T);
        }
    }
}
