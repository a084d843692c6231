/*
 * Orchestration task that asks the sublobby activation service to destroy its registered sublobby
 * object and then completes synchronously.
 */
using Frame.Logger;
using Frame.Orchestration;

namespace Raltero.Modules.Sublobby
{
    public class DisposeSublobbyInstanceTask : TimedAbstractTask
    {
        private readonly ISublobbyActivationService _sublobbyActivationService;

        public DisposeSublobbyInstanceTask(ISublobbyActivationService sublobbyActivationService)
        {
            _sublobbyActivationService = sublobbyActivationService;
        }

        public override void Execute()
        {
            base.Execute();
            RalteroLog.LeaveBreadcrumbTrail();
            // Clearing the registered object lets a later instantiation register a new one without
            // hitting the already-registered exception.
            _sublobbyActivationService.DisposeSublobbyInstance();

            Complete();
        }
    }
}
