/*
 * Button hooks that pause the game through the injected pause service's internal pause and resume
 * it with the matching internal resume.
 */
using UnityEngine;
using Zenject;
using Raltero.Slots.GameIntegration.Model;

namespace Raltero.Slots.Debug
{   
  public class DebugPauseButton : MonoBehaviour
  {
    [Inject]
    private IGamePauseService pauseService;

    public void Disable()
    {
      pauseService.InternalGamePause();
    }

    public void Enable()
    {
      pauseService.InternalGameResume();
    }
  }
}
