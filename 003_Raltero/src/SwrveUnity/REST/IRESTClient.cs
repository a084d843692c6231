/*
 * GET and POST return IEnumerator so they can run as Unity coroutines, handing the RESTResponse to
 * a listener callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SwrveUnity.REST
{
    public interface IRESTClient
    {
        IEnumerator Get(string url, Action<RESTResponse> listener);

        IEnumerator Post(string url, byte[] encodedData, Dictionary<string, string> headers, Action<RESTResponse> listener);
    }
}
