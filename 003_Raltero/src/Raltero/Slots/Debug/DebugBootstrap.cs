/*
 * Logs one message when the container initialises this bootstrap.
 */
using Raltero.Slots.Logging;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.Debug
{
    public class DebugBootstrap : IInitializable
    {
        public void Initialize()
        {
            Log.INFO("Composition Root initialized");    
        }
    }
}
