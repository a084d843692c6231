using UnityEngine;
using UnityEngine.UI;

namespace Raltero.Slots.Debug
{
  ///Add text component to gameobject and attach this class to display debug version text
  public class DebugVersionText : MonoBehaviour
  {
    public TextAsset version;
    public Text versionText;

    private void Start()
    {
      // Shows the raw contents of the assigned text asset.
      versionText.text = version.text;
    }
  }
}
