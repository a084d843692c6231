/*
 * Returns the override text of the view passed to InitView, which must run before Override is
 * called.
 */
namespace Raltero.Slots.Debug
{
  public class DebugPrecogOverridePresenter : IDebugPrecogOverridePresenter
  {
    private DebugPrecogOverride _view;

    public void InitView(DebugPrecogOverride view)
    {
      _view = view;
    }

    public string Override()
    {
      return _view.PrecogOverride;
    }
  }
}
