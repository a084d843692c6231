/*
 * Stores the RemoteConfigVO handed in by Zenject through Init and exposes a public method that a
 * UI button can call.
 */
using Raltero.Slots.Services.SpinService;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Slots.Debug
{
  public class DebugTokenFairyMultiplier : MonoBehaviour
  {
    private RemoteConfigVO _configVO;

    [Inject]
    public void Init(RemoteConfigVO configVO)
    {
      _configVO = configVO;
    }

    public void ForceReelsForMultiplier()
    {
    }
  }
}
