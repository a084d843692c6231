using System;
using Frame.Authentication;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Raltero.Tests.App;
using SeamServerStub;
using UnityEngine;
using Xunit;
using Zenject;

namespace Raltero.Tests.Lobby
{
    /// <summary>
    /// The app scene as the start builds it (AppStart: its installers with the start settings' field values,
    /// the Seam environment pointed at a started server stand-in), before any frame has run.
    /// </summary>
    public sealed class LobbyScene : IDisposable
    {
        readonly AppHarness _app;
        public SeamServer Server => _app.App.Server;
        public SceneContext Context => _app.App.Scene;
        public DiContainer Container => Context.Container;

        /// <summary><paramref name="setups"/> set serialized fields of the scene's installers (over the start settings').</summary>
        public LobbyScene(params Setup[] setups)
        {
            _app = AppHarness.Boot(timeLimit: 0, editSettings: settings =>
            {
                var installers = (JObject)settings["installers"];
                foreach (var setup in setups)
                {
                    var fields = (JObject)(installers[setup.Type.FullName] ??= new JObject());
                    fields.Merge(setup.Fields, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Union });
                }
            });
            Assert.True(Context.Kernel != null, "the scene container was not built (the start printed why)");
        }

        public T Resolve<T>() => Container.Resolve<T>();

        /// <summary>Runs frames (letting the server answer in real time) until the condition holds.</summary>
        public void RunUntil(Func<bool> done, string what = "the app's callbacks")
        {
            for (var frame = 0; !done() && frame < 3000; frame++)
            {
                EngineLoop.RunFrame();
                System.Threading.Thread.Sleep(1);
            }
            Assert.True(done(), "timed out waiting for " + what);
        }

        /// <summary>Guest login through the app's user service, as the login screen's guest button does; returns the user's id.</summary>
        public string LoginAsGuest()
        {
            var users = Resolve<IUserService>();
            bool finished = false;
            string error = null;
            Action onFinished = () => finished = true;
            Action<int, string> onFailed = (code, response) => error = code + " " + response;
            users.LoginFinished += onFinished;
            users.LoginFailed += onFailed;
            users.LoginAsGuest((code, response) => error = code + " " + response);
            RunUntil(() => finished || error != null, "guest login");
            users.LoginFinished -= onFinished;
            users.LoginFailed -= onFailed;
            Assert.Null(error);
            return Resolve<IUserModel>().User.Id;
        }

        /// <summary>The logged-in user's balance of that type, as the server holds it.</summary>
        public long ServerBalance(string type) => Server.GetBalance(Resolve<IUserModel>().User.Id, type);

        /// <summary>Stops the server, clears the engine and sets the billing stand-in back to unpaid.</summary>
        public void Dispose()
        {
            UnityEngine.Purchasing.StandardPurchasingModule.PaidAnswer = false;
            _app.Dispose();
        }

        public sealed class Setup
        {
            public Type Type;
            public JObject Fields;
        }

        /// <summary>An installer's serialized fields as the scene sets them (field name: value, as in start-settings.json).</summary>
        public static Setup With<T>(object fields) where T : MonoInstaller
        {
            return new Setup { Type = typeof(T), Fields = JObject.FromObject(fields) };
        }
    }
}
