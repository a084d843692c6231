/*
 * Checks free medallions for the stars_and_sevens location. The first consume is granted before
 * any FTUE step, as the welcome gift. Once mmFirstEntry is completed, one more is available and
 * paid. A third the same day is refused, and the server count stays at 2.
 */
using Frame.Authentication;
using Raltero.Modules.FreeMedallions;
using Raltero.Modules.GrandUsers;
using Raltero.Tests.App;
using Xunit;

namespace Raltero.Tests.Bonus
{
    public class FreeMedallionTests
    {
        [Fact]
        public void The_first_free_medallion_is_the_welcome_gift_then_each_location_gives_one_a_day()
        {
            using var app = AppHarness.Boot();
            var service = app.Resolve<IFreeMedallionsService>();
            var userId = app.Resolve<IUserModel>().User.Id;
            long Medallions() => app.App.Server.GetBalance(userId, "medallion");
            bool Consume()
            {
                bool? succeeded = null;
                // Success means the callback reported exactly one medallion. The error callback
                // gives false, and RunUntil waits until either one has set the nullable flag.
                service.ConsumeMedallion("stars_and_sevens", (tokens, medallions) => succeeded = medallions == 1, () => succeeded = false);
                Assert.True(app.App.RunUntil(() => succeeded != null, "free medallion answered", 10));
                return succeeded.Value;
            }

            Assert.True(Consume());
            Assert.Equal(1, Medallions());

            app.Resolve<IGrandUser>().CompleteFTUE("mmFirstEntry");
            Assert.True(service.HasFreeMedallion("stars_and_sevens"));
            Assert.True(Consume());
            Assert.Equal(2, Medallions());
            Assert.False(service.HasFreeMedallion("stars_and_sevens"));

            Assert.False(Consume());
            Assert.Equal(2, Medallions());
        }
    }
}
