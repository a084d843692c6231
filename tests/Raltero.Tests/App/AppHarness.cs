using System;
using Newtonsoft.Json.Linq;
using Start;
using UnityEngine;

namespace Raltero.Tests.App
{
    /// <summary>
    /// Boots the app through the start's own code (AppStart: the scene's installers, the Seam server
    /// stand-in, the frame loop) on a fresh device. Dispose stops the server and clears the engine.
    /// </summary>
    public sealed class AppHarness : IDisposable
    {
        public AppStart App { get; }

        private AppHarness(AppStart app)
        {
            App = app;
        }

        /// <summary>Boots until <paramref name="targetState"/> (or the time limit); the guest login is pressed.</summary>
        public static AppHarness Boot(string targetState = "DASHBOARD", double timeLimit = 60, Action<JObject> editSettings = null)
        {
            EngineLoop.Reset();
            PlayerPrefs.DeleteAll();
            AndroidDevice.Reset();
            return new AppHarness(AppStart.Boot(targetState, true, timeLimit, editSettings));
        }

        public T Resolve<T>() => App.Scene.Container.Resolve<T>();

        public void Dispose()
        {
            App.Dispose();
            EngineLoop.Reset();
        }
    }
}
