/*
 * Fills a dropdown with the IDs of the configured keypad modes and sets the chosen mode on the
 * global keypad executor whenever the selection changes. On destroy it clears the options and
 * listeners and drops the modes reference.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

using Raltero.Slots.Keypad;

namespace Raltero.Slots.Debug
{
  public class DebugSetKeypadMode : MonoBehaviour
  {
    [SerializeField]
    private Dropdown modesDropdown;

    private KeypadModesScriptableObject _keypadModesScriptableObject;
    private IGlobalKeypadExecutor _globalKeypadExecutor;

    [Inject]
    public void Init(KeypadModesScriptableObject keypadModes, IGlobalKeypadExecutor keypadExecutor)
    {
      _keypadModesScriptableObject = keypadModes;
      _globalKeypadExecutor = keypadExecutor;

      // AddOptions appends in list order, so a dropdown index maps to the same index in modes only
      // if the dropdown started with no options.
      modesDropdown.AddOptions(keypadModes.modes.Select(x => x.ID).ToList());
      modesDropdown.onValueChanged.AddListener(SelectMode);
    }

    private void SelectMode(int newMode)
    {
      var mode = _keypadModesScriptableObject.modes[newMode];
      _globalKeypadExecutor.SetMode(mode.ID);
    }

    private void OnDestroy()
    {
      modesDropdown.options.Clear();
      modesDropdown.onValueChanged.RemoveAllListeners();
      _keypadModesScriptableObject = null;
    }
  }
}
