/*
 * Exceptions for failed update and contribution responses. Each puts the raw response text into
 * its message, so the failing payload shows wherever the message does.
 */
using System;

namespace Raltero.Modules.WinnersRush
{
    public class WinnersRushUpdateException : Exception
    {
        public WinnersRushUpdateException(string json) : base($"Winners Rush update failed. Check response - {json}")
        {
        }
    }

    public class WinnersRushContributionException : Exception
    {
        public WinnersRushContributionException(string json) : base($"Winners Rush contribution failed. Check response - {json}")
        {
        }
    }
}
