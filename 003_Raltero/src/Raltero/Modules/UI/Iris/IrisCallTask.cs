/*
 * Orchestration task that makes one iris service call, chosen at construction, and then completes.
 * Execute maps the IrisMethod value to the no-argument InstantiateIris, Open, Close or Hide. It
 * calls Complete straight after that call, without waiting for any animation the call starts, and
 * a value not covered by the switch skips the call but still completes.
 */
using Frame.Orchestration;
using UnityEngine;
using Zenject;

namespace Raltero.Modules.UI.Iris
{
    public class IrisCallTask : TimedAbstractTask
    {
        [Inject] private readonly IUIIrisService _irisService;
        
        private readonly IrisMethod _method;

        public IrisCallTask(IUIIrisService irisService, IrisMethod method)
        {
            _irisService = irisService;
            _method = method;
        }

        public override void Execute()
        {
            base.Execute();
            
            switch (_method)
            {
                case IrisMethod.Instantiate:
                    _irisService.InstantiateIris();
                    break;
                case IrisMethod.Open:
                    _irisService.Open();
                    break;
                case IrisMethod.Close:
                    _irisService.Close();
                    break;
                case IrisMethod.Hide:
                    _irisService.Hide();
                    break;
            }

            Complete();
        }
    }
}
