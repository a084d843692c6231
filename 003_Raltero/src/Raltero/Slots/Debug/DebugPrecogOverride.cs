/*
 * Registers itself with the injected presenter during injection and exposes the text of the
 * dropdown's selected option as the override.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Raltero.Slots.Debug
{
  public class DebugPrecogOverride : MonoBehaviour
  {
    [SerializeField]
    private Dropdown dropdown;

    private IDebugPrecogOverridePresenter _presenter;
    
    [Inject]
    private void Init(IDebugPrecogOverridePresenter presenter)
    {
      _presenter = presenter;
      _presenter.InitView(this);
    } 

    /// <summary>
    /// With no options in the dropdown, the index lookup throws ArgumentOutOfRangeException.
    /// </summary>
    public string PrecogOverride => dropdown.options[dropdown.value].text;
  }
}
