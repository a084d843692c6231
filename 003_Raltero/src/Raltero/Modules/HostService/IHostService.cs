/*
 * Declares host action and champagne calls, with a ChampagneTriggered event and a
 * ChampagneFinished call.
 */
using System;

namespace Raltero.Modules.HostService
{
    public interface IHostService
    {
        void TriggerHostAction();
        void TriggerChampagne();
        void ChampagneFinished();

        event Action ChampagneTriggered;
    }
}
