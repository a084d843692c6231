/*
 * Checks popup queueing, popup analytics and the top bar's balance text on a booted app. Popups
 * are found by scanning the scene for active popup views, and their text is read from named
 * children under the ContentGroup transform. Server-side effects are read back from the harness's
 * stub server.
 */
using System.Linq;
using Frame.Authentication;
using Frame.Balance;
using Frame.ScreenManagement;
using Raltero.Tests.App;
using TMPro;
using Xunit;
using Object = UnityEngine.Object;

namespace Raltero.Tests.Lobby
{
    public class PopupAndHudTests
    {
        /// <summary>
        /// SingleOrDefault gives null when no popup is active and throws if more than one is.
        /// </summary>
        static MultiusePopUpView ShownPopup() => Object.FindObjectsOfType<MultiusePopUpView>().SingleOrDefault(p => p.gameObject.activeInHierarchy);

        /// <summary>
        /// Reads a text child of the popup, for example ContentGroup/Title or ContentGroup/Text.
        /// </summary>
        static string TextOf(Object popup, string child)
            => ((MultiusePopUpView)popup).transform.Find("ContentGroup/" + child).GetComponent<TextMeshProUGUI>().text;

        [Fact]
        public void A_message_popup_shows_its_text_and_its_button_closes_it_and_shows_the_next_queued_one()
        {
            using var app = AppHarness.Boot();
            var popups = app.Resolve<IPopupService>();
            var closed = 0;

            // Both dialogs are enqueued, so only the first is shown until it closes.
            popups.ShowMessageDialog("First", "first message", "OK", () => closed++, enqueue: true);
            popups.ShowMessageDialog("Second", "second message", "OK", () => closed++, enqueue: true);
            Assert.True(app.App.RunUntil(() => ShownPopup() != null, "the first popup", 5));
            Assert.Equal("first message", TextOf(ShownPopup(), "Text"));

            Assert.True(app.App.Press(typeof(MultiusePopUpView), "buttonPositive"));
            Assert.True(app.App.RunUntil(() => ShownPopup() != null && TextOf(ShownPopup(), "Title") == "Second", "the queued popup", 5));
            // Only the first dialog's close callback has run, because the second is still on
            // screen.
            Assert.Equal(1, closed);
        }

        [Fact]
        public void A_popup_shown_and_clicked_reaches_the_servers_post_event_with_its_message()
        {
            using var app = AppHarness.Boot();
            app.Resolve<IPopupService>().ShowMessageDialog("Note", "analytics check", "OK", null);
            Assert.True(app.App.RunUntil(() => ShownPopup() != null, "the popup", 5));
            app.App.Press(typeof(MultiusePopUpView), "buttonPositive");

            // The popup's message has to show up in at least three events the server received. On
            // failure, the last three events are printed.
            Assert.True(app.App.RunUntil(() => app.App.Server.AnalyticsEvents.Count(e => e.ToString().Contains("analytics check")) >= 3, "the popup's events", 10),
                string.Join("\n", app.App.Server.AnalyticsEvents.TakeLast(3)));
        }

        [Fact]
        public void The_top_bar_shows_the_token_balance_the_server_holds()
        {
            using var app = AppHarness.Boot();
            var balance = app.Resolve<IBalanceModel>();
            // The expected amount comes straight from the stub server, for the logged-in user's
            // default balance id.
            var server = app.App.Server.GetBalance(app.Resolve<IUserModel>().User.Id, balance.DefaultBalanceId);

            var view = Object.FindObjectsOfType<Raltero.Modules.Balance.BalanceView>().Single(v => v.gameObject.activeInHierarchy);

            // N0 with the invariant culture groups thousands with commas and drops decimals, so
            // 1234567 reads as 1,234,567.
            Assert.Equal(server.ToString("N0", System.Globalization.CultureInfo.InvariantCulture), view.balanceText.Single().text);
        }
    }
}
