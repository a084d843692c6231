/*
 * Boots the whole app through AppHarness and checks two start-up outcomes. A guest ends on
 * DASHBOARD holding the balance the test server stores for it. A wrong userSecret in the settings
 * gets a 401 from the server, leaves the app in LOADING_DASHBOARD and shows a popup.
 */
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

        [Fact]
        public void A_refused_signature_shows_the_retry_popup_and_the_app_does_not_go_on()
        {
            // The edit replaces the userSecret in the SeamMonoInstaller's Integration settings
            // before boot, so the server refuses the signed request.
            using var harness = AppHarness.Boot(timeLimit: 15, editSettings: settings =>
                settings["installers"]["Frame.Networking.SeamMonoInstaller"]["Integration"]["userSecret"] = "not-the-user-secret");

            Assert.False(harness.App.Reached);
            Assert.Equal("LOADING_DASHBOARD", harness.App.State);
            Assert.Contains(harness.App.Server.Log, line => line.EndsWith("401"));
            // Only active popups count, and SingleOrDefault fails the test if more than one is
            // active.
            var popup = Object.FindObjectsOfType<MultiusePopUpView>().SingleOrDefault(p => p.gameObject.activeInHierarchy);
            Assert.NotNull(popup);
        }
    }
}
