/*
 * Classifies a web request outcome: no error, network error, or application error in header or
 * body.
 */
using UnityEngine;

namespace SwrveUnity.Helpers
{
    public enum WwwDeducedError
    {
        NoError,
        NetworkError,
        ApplicationErrorHeader,
        ApplicationErrorBody
    }
}
