/*
 * Exception whose message embeds the response text of a failed gift claim.
 */
using System;

namespace Raltero.Modules.Gift
{
    public class GiftClaimException : Exception
    {
        public GiftClaimException(string json) : base(String.Format("Gift claim failed. Check response - {0}", json))
        {
        }
    }
}
