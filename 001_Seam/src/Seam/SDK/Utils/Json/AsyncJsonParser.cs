/*
 * Deserializes a JSON string on a thread-pool worker while the caller steps a coroutine-style
 * enumerator that yields until the work finishes, then passes the result to a callback.
 */
using System;
using System.Collections;
using System.Threading;
using Newtonsoft.Json;

namespace Seam.SDK.Utils.Json
{
    public class AsyncJsonParser : IJsonParser
    {
        private string Json { get; set; }

        public AsyncJsonParser(string json)
        {
            Json = json;
        }

        /// <summary>
        /// Each step returns null until the worker sets isComplete; the callback then runs on
        /// whichever thread drives the enumerator, and one last null is yielded.
        /// </summary>
        public IEnumerator Parse<T>(Action<T> callback)
        {
            T result = default(T);
            bool isComplete = false;
            ThreadPool.QueueUserWorkItem(state =>
            {
                try
                {
                    result = JsonConvert.DeserializeObject<T>(Json, new JsonSerializerSettings {
                            NullValueHandling = NullValueHandling.Ignore
                        }
                    );
                }
                catch (Exception)
                {
                    // If deserialization throws, the callback receives the default value.
                    result = default(T);
                }
                finally
                {
                    isComplete = true;
                }
            });

            while (!isComplete)
            {
                yield return null;
            }

            callback(result);

            yield return null;
        }
    }
}
