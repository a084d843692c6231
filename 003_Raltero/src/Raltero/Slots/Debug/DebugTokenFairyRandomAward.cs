/*
 * Receives a RemoteConfigVO from Zenject in Init, keeps it in a field and offers a public method
 * for a UI button.
 */
using Raltero.Slots.Services.SpinService;

using Zenject;

using UnityEngine;

namespace Raltero.Slots.Debug
{
  public class DebugTokenFairyRandomAward : MonoBehaviour
  {
    private RemoteConfigVO _configVO;

    [Inject]
    public void Init(RemoteConfigVO configVO)
    {
      _configVO = configVO;
    }

    public void ForceReelsForRandomTokenAward()
    {
    }
  }
}
