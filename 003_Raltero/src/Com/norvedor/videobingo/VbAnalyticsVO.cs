/*
 * String constants for analytics parameter values, plus a signal payload pairing a
 * VB_ANALYTICS_EVENTS value with a variable list of untyped parameters.
 */
using com.norvedor.videobingo;

namespace com.norvedor.videobingo
{
  public class VbAnalyticsParamValues
  {
    public const string START = "start";
    public const string COMPLETE = "complete";

    public const string BONUS = "bonus";

    public const string SINGLE = "single";
    public const string DOUBLE = "double";
    public const string TRIPLE = "triple";
    public const string MEGA = "mega";

    public const string ADD = "add";
    public const string UNLOCK = "unlock";

    public const string TIMEOUT = "timeout";
    public const string CONTINUE = "continue";
    public const string MENU = "menu";
  }

  public class VbAnalyticsVO : VBSignalVO
  {
    private VB_ANALYTICS_EVENTS _eventType;
    private object[] _params;

    /// <summary>
    /// With no extra arguments plist is an empty array, but an explicit null array is stored as
    /// null.
    /// </summary>
    public VbAnalyticsVO(VB_ANALYTICS_EVENTS evtType, params object[] plist)
    {
      this._eventType = evtType;
      this._params = plist;
    }

    public VB_ANALYTICS_EVENTS EventType
    {
      get { return this._eventType; }
    }

    /// <summary>
    /// Returns the stored array itself, so changing its elements changes this payload.
    /// </summary>
    public object[] GetParams
    {
      get { return this._params; }
    }
  }
}
