/*
 * Callback signature that takes a parent GameObject and a child GameObject and returns nothing.
 */
using UnityEngine;

namespace Games.classic_video_poker.ScriptsOnly.Scripts.Utils
{
    public delegate void InstantiateDelegate(GameObject parent, GameObject child);
}
