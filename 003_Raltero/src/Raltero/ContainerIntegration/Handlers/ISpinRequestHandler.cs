/*
 * Runs a spin for a request message and reports back through a callback that receives a dictionary
 * and a string.
 */
using System;
using System.Collections.Generic;
using Raltero.GameIntegration.MessageBus.GameToAppMessages;

namespace Raltero.ContainerIntegration.Handlers
{
    public interface ISpinRequestHandler
    {
        void Spin(SpinRequestMessage message, Action<Dictionary<string, object>, string> OnSpinCompleted);
    }
}
