/*
 * Checks that LeaveBreadcrumbTrail, given only a message, raises OnLeaveBreadcrumbTrail with the
 * calling file, the calling method and the message.
 */
using System;
using System.Collections.Generic;
using Frame.Logger;
using Xunit;

namespace Raltero.Tests.Seam
{
    public class RalteroLogTests
    {
        [Fact]
        public void A_breadcrumb_left_with_only_a_message_keeps_the_message_and_names_the_calling_file()
        {
            var trail = new List<(string file, string method, string message)>();
            // Keeps only breadcrumbs reported from this file, so trails left by other code do not
            // disturb the single-entry check.
            Action<string, string, string> record = (file, method, message) => { if (file == nameof(RalteroLogTests)) trail.Add((file, method, message)); };
            RalteroLog.OnLeaveBreadcrumbTrail += record;
            try
            {
                RalteroLog.LeaveBreadcrumbTrail("Declining double");
            }
            finally
            {
                // Unsubscribing in finally keeps the handler from outliving the test, even if the
                // call throws.
                RalteroLog.OnLeaveBreadcrumbTrail -= record;
            }

            // The file is reported as the bare class name, with no path or extension.
            Assert.Equal((nameof(RalteroLogTests), nameof(A_breadcrumb_left_with_only_a_message_keeps_the_message_and_names_the_calling_file), "Declining double"), Assert.Single(trail));
        }
    }
}
