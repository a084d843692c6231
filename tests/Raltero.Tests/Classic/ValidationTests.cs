/*
 * Checks that three games' copies of a Validation helper accept non-empty lazy sequences, both a
 * deferred LINQ query and an iterator, and reject empty ones with ArgumentException. The generic
 * overloads must return the very object passed in, so Assert.Same shows that no copied or
 * materialized list comes back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using OvpValidation = Com.Casino.Games.OVP.Validation;
using CalneVelValidation = Games.CalneVel.Validation;
using PokerValidation = Games.classic_video_poker.ScriptsOnly.Scripts.Utils.Validation;

namespace Raltero.Tests.Classic
{
    public class ValidationTests
    {
        /// <summary>
        /// An iterator result has no Count to read, so a check can only see its element by
        /// enumerating it.
        /// </summary>
        private static IEnumerable<int> Lazy() { yield return 1; }

        [Fact]
        public void Non_empty_lazy_sequences_pass_the_not_empty_checks()
        {
            var query = new[] { 1, 2 }.Select(x => x * 2);
            Assert.Same(query, OvpValidation.CheckNotEmpty(query, "q"));
            Assert.NotNull(OvpValidation.CheckEnumerable((System.Collections.IEnumerable)Lazy(), "q"));
            Assert.Same(query, CalneVelValidation.CheckEnumerable(query, "q"));
            Assert.NotNull(CalneVelValidation.CheckNotEmpty((System.Collections.IEnumerable)Lazy(), "q"));
            Assert.Same(query, PokerValidation.CheckNotEmpty(query, "q"));
            Assert.NotNull(PokerValidation.CheckEnumerable((System.Collections.IEnumerable)Lazy(), "q"));
            // An empty Select query is also deferred, so its emptiness shows only when it is
            // enumerated.
            Assert.Throws<ArgumentException>(() => OvpValidation.CheckNotEmpty(Enumerable.Empty<int>().Select(x => x), "q"));
            Assert.Throws<ArgumentException>(() => CalneVelValidation.CheckEnumerable(new int[0], "q"));
            Assert.Throws<ArgumentException>(() => PokerValidation.CheckNotEmpty((System.Collections.IEnumerable)new int[0], "q"));
        }
    }
}
