/*
 * Component that forwards Open and Close calls to the injected iris service, so scene objects and
 * UnityEvents have a MonoBehaviour to target. Each overload passes its speed and screen position
 * to the service unchanged. The service is set only by injection, so a call made before Init runs
 * throws a NullReferenceException.
 */
using UnityEngine;
using Zenject;

namespace Raltero.Modules.UI.Iris
{
    public class IrisProxy: MonoBehaviour
    {
        private IUIIrisService _irisService;
        
        [Inject]
        private void Init(IUIIrisService irisService)
        {
            _irisService = irisService;
        }
        
        public void Close() => _irisService.Close();
        public void Open() => _irisService.Open();

        public void Open(float speed) => _irisService.Open(speed);
        public void Close(float speed) => _irisService.Close(speed);
        
        public void Open(Vector2 screenPosition) => _irisService.Open(screenPosition);
        public void Close(Vector2 screenPosition) => _irisService.Close(screenPosition);
        
        public void Open(float speed, Vector2 screenPosition) => _irisService.Open(speed, screenPosition);
        public void Close(float speed, Vector2 screenPosition) => _irisService.Close(speed, screenPosition);
    }
}
