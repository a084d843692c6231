/*
 * Serializable pair of a default id and the list of supported ids.
 */
using UnityEngine;

namespace Frame.Utils
{
    [System.Serializable]
    public class ServiceConfig
    {
        [SerializeField] public string DefaultId;
        [SerializeField] public string[] SupportedIds;
    }
}
