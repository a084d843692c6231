using System.Linq;
using Frame.Authentication;
using Frame.Balance;
using Frame.ScreenManagement;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Raltero.Tests.App
{
    public class BootTests
    {
        [Fact]
        public void Guest_reaches_the_dashboard_with_the_balance_the_server_holds()
        {
            using var harness = AppHarness.Boot();

            Assert.Equal("DASHBOARD", harness.App.State);
            var userId = harness.Resolve<IUserModel>().User.Id;
            Assert.Contains(userId, harness.App.Server.UserIds);
            var balance = harness.Resolve<IBalanceModel>();
            Assert.Equal(harness.App.Server.GetBalance(userId, balance.DefaultBalanceId), balance.GetBalance());
        }

        [Fact(Skip = "Waits on issue 3: at the first refused call the popup's asset list is not filled yet, so the bad-network popup can't load")]
        public void A_refused_signature_shows_the_retry_popup_and_the_app_stays_in_bootstrap()
        {
            using var harness = AppHarness.Boot(timeLimit: 5, editSettings: settings =>
                settings["installers"]["Frame.Networking.SeamMonoInstaller"]["Integration"]["appSecret"] = "not-the-app-secret");

            Assert.False(harness.App.Reached);
            Assert.Equal("BOOTSTRAP", harness.App.State);
            Assert.Contains(harness.App.Server.Log, line => line.EndsWith("401"));
            Assert.Empty(harness.App.Server.UserIds);
            var popup = Object.FindObjectsOfType<MultiusePopUpView>().SingleOrDefault(p => p.gameObject.activeInHierarchy);
            Assert.NotNull(popup);
        }
    }
}
