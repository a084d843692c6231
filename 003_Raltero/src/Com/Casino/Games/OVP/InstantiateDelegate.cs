using UnityEngine;

namespace Com.Casino.Games.OVP
{
    /// <summary>
    /// Called by UnityUtils.Instantiate once the new instance is made: parent first, then the instance.
    /// </summary>
    public delegate void InstantiateDelegate(GameObject parent, GameObject child);
}
