/*
 * Shows one element of a Swrve in-app message inside a popup, either as a clickable button or as a
 * plain image. Callers pick ConfigureAsButton or ConfigureAsImage, and both load the texture
 * through the given resource container and then show the object, which stays hidden from Awake
 * until that point. A click logs a breadcrumb and tells the Swrve SDK. For non-dismiss actions it
 * also fires an analytics signal for the source. It then runs the action by type, raises OnClick
 * and flushes queued SDK events. Reset undoes the configuration so the object can be reused, and
 * OnDestroy calls it.
 */
using System;
using Frame.Logger;
using Raltero.Services.DeepLinks;
using JetBrains.Annotations;
using SwrveUnity;
using SwrveUnity.Messaging;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Zenject;
using Raltero.Modules.Analytics;

namespace Raltero.Modules.Messaging.Swrve
{
    public class SwrveCampaignPopupButton : MonoBehaviour
    {
        [SerializeField]
        private RawImage image;

        [SerializeField]
        private Button buttonComponent;
        private SwrveButton _button;
        public UnityEvent OnClick;
        private SwrvePopupResourceContainer _resourceContainer;
        private DeepLinkSource _deepLinkSource;
        private Action _onDeepLinkCompletedCallback;

        [Inject]
        private SignalBus _bus;
        
        private void Awake()
        {
            // Hidden until a Configure call reaches SetImage, so an unconfigured element is never
            // shown empty.
            gameObject.SetActive(false);
        }

        public void Reset()
        {
            gameObject.SetActive(false);
            // The listener is only added in ConfigureAsButton, which enables the component, and
            // image mode disables it, so this check removes the listener only for button mode. The
            // texture is only unassigned here, not released.
            if (buttonComponent.enabled) 
                buttonComponent.onClick.RemoveListener(ButtonClicked);
            image.texture = null;
        }
        
        /// <summary>
        /// Stores the context that ButtonClicked reads later; onDeepLinkCompleted may be null,
        /// since every call to it goes through a null check.
        /// </summary>
        public void ConfigureAsButton(SwrveButton button, SwrvePopupResourceContainer resourceContainer, DeepLinkSource deepLinkSource, Action onDeepLinkCompleted)
        {
            _button = button;
            _resourceContainer = resourceContainer;
            _deepLinkSource = deepLinkSource;
            _onDeepLinkCompletedCallback = onDeepLinkCompleted;
            
            buttonComponent.enabled = true;
            
            SetImage(button.Image, button.Position, button.Size);

            // Each call adds one more listener, so Reset has to run before the element is
            // configured again, or one click would run ButtonClicked several times.
            buttonComponent.onClick.AddListener(ButtonClicked);;
        }

        public void ConfigureAsImage(string texture, Point localPosition, Point size, SwrvePopupResourceContainer resourceContainer)
        {
            _resourceContainer = resourceContainer;
            // A disabled Button marks the element as a plain image for IsButton and for the
            // listener check in Reset.
            buttonComponent.enabled = false;
            SetImage(texture, localPosition, size);
        }

        public void ConfigureAsImage(SwrveImage swrveImage, SwrvePopupResourceContainer resourceContainer)
        {
            ConfigureAsImage(swrveImage.File, swrveImage.Position, swrveImage.Size, resourceContainer);
        }

        /// <summary>
        /// _resourceContainer must already be set, because the texture is loaded from it.
        /// </summary>
        private void SetImage(string file, Point position, Point size)
        {
            gameObject.SetActive(true);
            // The Y value is negated for the UI anchored position, so a Swrve point (40, 120)
            // becomes (40, -120).
            image.rectTransform.anchoredPosition = new Vector2(position.X, -position.Y);
            var texture = _resourceContainer.LoadTexture(file);
            // The rect takes the texture's pixel size rather than the size argument; if no texture
            // loads, the image keeps its previous texture and size.
            if (texture != null) {
                image.texture = texture;
                image.rectTransform.sizeDelta = new Vector2(texture.width, texture.height);
            }
        }

        private void ButtonClicked()
        {
            RalteroLog.LeaveBreadcrumbTrail($"Swrve campaign button click. Button Name: {_button.Name}. CampaignId: {_button.Message.Campaign.Id}. Action Type:{_button.ActionType.ToString()}");
            // The button is marked pressed before the SDK is told about the press.
            _button.Pressed = true;
            // Actions performed by SDK when a button is pressed.
            SwrveComponent.Instance.SDK.ButtonWasPressedByUser(_button);

            // Analytics signals go out only for non-dismiss actions, and only for the promo popup
            // and jumbotron sources; any other source fires nothing here.
            if (_button.ActionType != SwrveActionType.Dismiss)
            {
                if (_deepLinkSource == DeepLinkSource.PromoPopup)
                {
                    _bus.Fire(new SwrvePopupUserClickSignal()
                    {
                        ButtonName = _button.Name,
                        CampaignId = _button.Message.Campaign.Id
                    });
                }
                else if (_deepLinkSource == DeepLinkSource.Jumbotron)
                {
                    _bus.Fire(new JumbotronButtonClickedSignal()
                    {
                        buttonName = _button.Name,
                        CampaignId = _button.Message.Campaign.Id
                    });
                }
            }

            switch (_button.ActionType)
            {
                // Custom actions receive the source and the completion callback, so the callback
                // runs when the deep link finishes rather than at this point.
                case SwrveActionType.Custom:
                    (SwrveComponent.Instance.SDK.config.InAppMessageCustomButtonListener as SwrveInAppButtonListener).OnAction(_button.Action,
                            _button, _deepLinkSource, _onDeepLinkCompletedCallback);
                    break;

                // Install and dismiss have no deferred work, so the completion callback is invoked
                // right after the action.
                case SwrveActionType.Install:
                    var appStoreUrl = SwrveComponent.Instance.SDK.GetAppStoreLink(_button.AppId);
                    SwrveComponent.Instance.SDK.config.InAppMessageInstallButtonListener.OnAction(appStoreUrl);
                    _onDeepLinkCompletedCallback?.Invoke();
                    break;

                case SwrveActionType.Dismiss:
                    // The message is dismissed only when the SDK reports that one is on screen.
                    if (SwrveComponent.Instance.SDK.IsMessageDisplaying())
                    {
                        SwrveComponent.Instance.SDK.DismissMessage();
                    }
                    _onDeepLinkCompletedCallback?.Invoke();
                    break;
            }

            // OnClick runs after the action has been started.
            OnClick?.Invoke();

            // Sends the SDK's queued events, including any recorded by the press above.
            SwrveComponent.Instance.SDK.SendQueuedEvents();
        }
        
        public bool IsButton => buttonComponent.enabled;

        /// <summary>
        /// A texture must be assigned when this is read; after Reset there is none.
        /// </summary>
        public Point Size => new Point(image.texture.width, image.texture.height);
        
        private void OnDestroy()
        {
            Reset();
        }
    }
}
