/*
 * Parse returns an IEnumerator and hands a T result to a callback.
 */
using System;
using System.Collections;

namespace Seam.SDK.Utils.Json
{
    public interface IJsonParser
    {
        IEnumerator Parse<T>(Action<T> callback);
    }
}
