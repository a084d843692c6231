/*
 * Exception types for failed progression loads, contributions and overwrites, and for reward
 * products that cannot be parsed. Each one puts the server's JSON response into its message, so
 * the handled-exception report carries it. The load exception is used for both progressions and
 * progression maps.
 */
using System;

namespace Frame.Progressions
{
    public class ProgressionLoadException : Exception
    {
        public ProgressionLoadException(string json) : base("Progression load failed. Check response - " + json)
        {}
    }

    public class ProgressionContributionException : Exception
    {
        public ProgressionContributionException(string json) : base("Progression contribution failed. Check response - " + json)
        {}
    }

    public class ProgressionRewardException : Exception
    {
        public ProgressionRewardException(string json) : base("Reward Product was not in the correct format. Check response - " + json)
        {}
    }

    public class ProgressionOverwriteException : Exception
    {
        public ProgressionOverwriteException(string json) : base("Progression overwrite failed. Check response - " + json)
        {}
    }
}
