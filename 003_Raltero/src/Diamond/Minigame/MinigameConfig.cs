/*
 * Serializable setting holding the prefab that the minigame task instantiates.
 */
using System;
using UnityEngine;

namespace Diamond.Minigame
{
    [Serializable]
    public class MinigameConfig
    {
        public GameObject minigamePrefab = null;
    }
}
