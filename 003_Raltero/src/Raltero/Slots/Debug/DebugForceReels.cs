/*
 * Reads comma-separated reel stops typed into a UI Text and passes them to the injected spin
 * scheduler as forced stops.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

using Raltero.Slots.Reels.Views;


namespace Raltero.Slots.Debug
{
  public class DebugForceReels : MonoBehaviour
  {
    public Text reelStopsString;
    ISpinScheduler _spinScheduler;

    [Inject]
    public void Init(ISpinScheduler spinScheduler)
    {
      _spinScheduler = spinScheduler;
    }

    public void ForceReels()
    {
      // Spaces are stripped first, so "3, 1, 0" becomes [3,1,0]; an empty entry such as a trailing
      // comma makes int.Parse throw FormatException.
      var forceReels = reelStopsString.text.Replace(" ", "").Split(',').Select(x => int.Parse(x)).ToArray();
      _spinScheduler.ForceReelStops(forceReels);
    }
  }
}
