/*
 * Owns one UIIris loaded from a named prefab and forwards open, close and hide calls to it,
 * raising the matching event after each call. Overloads fill in a speed of 1 and the point (0.5,
 * 0.5) when none is given. The load callback of InstantiateIris must run before any other call,
 * since _iris is set only there. The iris is hidden as soon as it loads.
 */
using System;
using Frame.AssetLoading;
using Frame.Authentication;
using UnityEngine;

namespace Raltero.Modules.UI.Iris
{
    public class UIIrisService : IUIIrisService
    {
        private UIIris _iris;
        private const float DefaultSpeed = 1f;
        private readonly string _irisPrefabName;
        private readonly IAssetLoadingService _assetLoadingService;
        /// <summary>
        /// Half-way point on both axes, used when no position is passed.
        /// </summary>
        private readonly Vector2 ScreenCenter = new Vector2(0.5f, 0.5f);

        public event Action OpenRequested;
        public event Action CloseRequested;
        public event Action HideRequested;

        public UIIrisService(IAssetLoadingService assetLoadingService, IUserService userService, string irisPrefabName)
        {
            _assetLoadingService = assetLoadingService;
            // A logout start opens the iris at the default speed and position. This subscription
            // is made in the constructor, before the iris may have loaded.
            userService.LogoutStarted += Open;
            _irisPrefabName = irisPrefabName;
        }

        public void InstantiateIris()
        {
            _assetLoadingService.InstantiatePrefab(_irisPrefabName,
                go =>
                {
                    _iris = go.GetComponent<UIIris>();
                    Hide();
                });
        }

        public void Open()
        {
            _iris.Open(DefaultSpeed, ScreenCenter);
            OpenRequested?.Invoke();
        }

        public void Close()
        {
            _iris.Close(DefaultSpeed, ScreenCenter);
            CloseRequested?.Invoke();
        }

        public void Open(float speed)
        {
            _iris.Open(speed, ScreenCenter);
            OpenRequested?.Invoke();
        }

        public void Close(float speed)
        {
            _iris.Close(speed, ScreenCenter);
            CloseRequested?.Invoke();
        }

        public void Open(Vector2 screenPosition)
        {
            _iris.Open(DefaultSpeed, screenPosition);
            OpenRequested?.Invoke();
        }

        public void Close(Vector2 screenPosition)
        {
            _iris.Close(DefaultSpeed, screenPosition);
            CloseRequested?.Invoke();
        }

        public void Open(float speed, Vector2 screenPosition)
        {
            _iris.Open(speed, screenPosition);
            OpenRequested?.Invoke();
        }

        public void Close(float speed, Vector2 screenPosition)
        {
            _iris.Close(speed, screenPosition);
            CloseRequested?.Invoke();
        }

        public void Hide()
        {
            _iris.Hide();
            HideRequested?.Invoke();
        }
    }
}
