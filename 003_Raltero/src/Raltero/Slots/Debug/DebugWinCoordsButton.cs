/*
 * Finds the active object named WinCoordsText and parses its Text as comma-separated integers, so
 * "2,0,4" gives [2,0,4].
 */
using UnityEngine;
using UnityEngine.UI;

namespace Raltero.Slots.Debug
{
  public class DebugWinCoordsButton : MonoBehaviour
  {
    public void ShowWinCoords()
    {
      // Find returns null when no such active object exists, and GetComponent on it then throws.
      GameObject winCoordsObject = GameObject.Find ("WinCoordsText");
      Text winCoordsText = winCoordsObject.GetComponent<Text>();
      string[] stringArr = winCoordsText.text.Split(',');
      int[] intArr = new int[stringArr.Length];
      for(int i = 0; i < stringArr.Length; i++)
      {
        intArr[i] = int.Parse(stringArr[i]);
      }
    }
  }
}
