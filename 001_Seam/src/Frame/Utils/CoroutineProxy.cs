/*
 * Lets code that is not a MonoBehaviour start and stop coroutines by forwarding each call to the
 * MonoBehaviour given at construction, so the coroutines run on that component.
 */
using System.Collections;
using UnityEngine;

namespace Frame.Utils
{
    // Seriva para poder iniciar corutinas donde no heredas de MonoBehaviour

    public class CoroutineProxy
    {
        MonoBehaviour _proxy;

        public CoroutineProxy(MonoBehaviour proxy)
        {
            _proxy = proxy;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return _proxy.StartCoroutine( routine );
        }

        public void StopCoroutine(IEnumerator routine)
        {
            _proxy.StopCoroutine( routine );
        }

        public void StopCoroutine(Coroutine routine)
        {
            _proxy.StopCoroutine( routine );
        }
    }
}
