/*
 * Button hook that runs the injected show-all-winning-symbols action with an empty delegate as its
 * callback argument.
 */
using Raltero.Slots.WinPresentation.Features.AllWinningSymbols;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Raltero.Slots.VisualComponents.DarkReelsOverlay;
using Zenject;

namespace Raltero.Slots.Debug
{
  public class DebugShowDarkOverlayButton : MonoBehaviour
  {
    public MaskableDarkOverlayView darkOverlay;
    [Inject]
    public ShowAllWinningSymbols showAllWinningSymbols;

    [SerializeField]
    private InputField dataProvider;
    
    
    
    public void ShowCoordinates()
    {
      showAllWinningSymbols.Invoke(delegate { });
    }

    /// <summary>
    /// Turns "0,1|2,0" into (0,1) and (2,0), skipping parts with fewer than two numbers. If no pair
    /// is read, it returns (0,0), (1,1) and (2,2).
    /// </summary>
    private List<Vector2> ParseInput(string input)
    {
      List<Vector2> cords = new List<Vector2>();
      List<string> outerList = new List<string>(input.Split('|'));
      foreach (var item in outerList)
      {
        string[] nums = item.Split(',');
        if(nums.Length > 1)
        {
          cords.Add(new Vector2(float.Parse(nums[0]), float.Parse(nums[1])));
        }
      }
      if(cords.Count <= 0)
      {
        cords.Add(new Vector2(0f, 0f));
        cords.Add(new Vector2(1f, 1f));
        cords.Add(new Vector2(2f, 2f));
      }
      return cords;
    }
  }
}
