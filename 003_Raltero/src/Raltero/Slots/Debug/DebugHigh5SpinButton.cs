/*
 * Button hook that asks the injected spin service for a spin with the fixed arguments 50, 1 and
 * -1.
 */
using UnityEngine;
using Zenject;

using Raltero.Slots.Services.SpinService;


namespace Raltero.Slots.Debug
{
  public class DebugHigh5SpinButton : MonoBehaviour
  {
    [Inject]
    ISpinService service;

    public void Spin()
    {
      service.RequestSpin(50, 1, -1);
    }
  }
}
