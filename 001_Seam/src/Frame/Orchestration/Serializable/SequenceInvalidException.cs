using System;

namespace Frame.Orchestration.Serializable
{
    /// <summary>
    /// When this exception is thrown it means that there is a problem in the sequence that is not a bug, but a content
    /// problem and should not break other's flows.
    /// </summary>
    public class SequenceInvalidException : Exception
    {
        /// <summary>
        /// Reserved for content errors in sequence data, so callers can handle them without
        /// treating them as code bugs.
        /// </summary>
        public SequenceInvalidException(string message) : base(message)
        {
        }
    }
}
