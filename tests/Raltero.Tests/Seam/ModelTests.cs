/*
 * Checks the balance and feature-config models on their own, with no harness. The balance test
 * subscribes to the change events and the update stream, then traces a set, an adjustment and a
 * second currency. The feature-config test applies two batches and reads typed values back out.
 */
using System.Collections.Generic;
using Frame.Balance;
using Frame.FeatureConfig;
using Xunit;

namespace Raltero.Tests.Seam
{
    public class ModelTests
    {
        [Fact]
        public void Balance_updates_notify_the_old_and_new_amounts_and_the_default_balance()
        {
            // The configured default id is token, so calls without an id act on token.
            IBalanceModel model = new BalanceModel(new BalanceConfig { DefaultId = "token" });
            var updates = new List<(string, long, long)>();
            var defaults = new List<(long, long)>();
            var streamed = new List<BalanceUpdate>();
            model.BalanceUpdated += (id, from, to) => updates.Add((id, from, to));
            model.DefaultBalanceUpdated += (from, to) => defaults.Add((from, to));
            model.BalanceUpdatedStream.Subscribe(new Observer<BalanceUpdate>(streamed.Add));

            // A null id means the default balance.
            model.SetBalance(1000, null);
            model.AdjustBalance(-250);
            model.SetBalance(7, "medallion");

            Assert.Equal(750, model.GetBalance());
            Assert.Equal(7, model.GetBalance("medallion"));
            // HasBalance passes for an amount equal to the balance and fails one above it.
            Assert.True(model.HasBalance(750));
            Assert.False(model.HasBalance(751));
            // The first set of a balance reports the new amount as both old and new, so the events
            // run (1000,1000), then (1000,750), then (7,7) for medallion.
            Assert.Equal(new[] { ("token", 1000L, 1000L), ("token", 1000L, 750L), ("medallion", 7L, 7L) }, updates);
            // Only token changes reach the default-balance event, so the medallion update is not
            // in this list.
            Assert.Equal(new[] { (1000L, 1000L), (1000L, 750L) }, defaults);
            // The stream gets one update for each of the three changes.
            Assert.Equal(3, streamed.Count);
        }

        [Fact]
        public void Feature_config_reads_convert_values_and_later_batches_overwrite_keys()
        {
            var model = new FeatureConfigModel();
            Assert.False(model.HasValues());
            // Reading before any update throws an InvalidOperationException, not the missing-key
            // exception.
            Assert.Throws<System.InvalidOperationException>(() => model.GetConfigValue("minVersion"));

            model.Update(new Dictionary<string, object> { { "minVersion", "1.2.3" }, { "bonus", "42" }, { "enabled", "true" }, { "big", "3000000000" } });
            // The second batch overwrites bonus with 7 and leaves the other keys from the first
            // batch in place.
            model.Update(new Dictionary<string, object> { { "bonus", 7 }, { "prefs", "{\"a\":1}" } });

            Assert.Equal("1.2.3", model.GetConfigValueString("minVersion"));
            Assert.True(model.TryGetConfigValueAsInt("bonus", out var bonus));
            Assert.Equal(7, bonus);
            Assert.True(model.TryGetConfigValueAsBool("enabled", out var enabled) && enabled);
            // 3000000000 is larger than int.MaxValue, which is 2147483647, so the int read fails
            // while the long read succeeds.
            Assert.False(model.TryGetConfigValueAsInt("big", out _));
            Assert.True(model.TryGetConfigValueAsLong("big", out var big));
            Assert.Equal(3000000000L, big);
            // A string value holding JSON is parsed into the requested type.
            Assert.True(model.TryGetConfigValueAsType<Prefs>("prefs", out var prefs));
            Assert.Equal(1, prefs.a);
            Assert.False(model.TryGetConfigValue("missing", out _));
            // Once values exist, a missing key throws ConfigKeyNotFoundException from
            // GetConfigValue, while TryGetConfigValue just returns false.
            Assert.Throws<ConfigKeyNotFoundException>(() => model.GetConfigValue("missing"));
        }

        public class Prefs { public int a { get; set; } }

        /// <summary>
        /// Turns a delegate into an IObserver, so the stream can be subscribed without a reactive
        /// library; errors and completion are ignored.
        /// </summary>
        class Observer<T> : System.IObserver<T>
        {
            readonly System.Action<T> _next;
            public Observer(System.Action<T> next) { _next = next; }
            public void OnNext(T value) => _next(value);
            public void OnError(System.Exception error) { }
            public void OnCompleted() { }
        }
    }
}
