/*
 * Layout data for a UI object found by name and path: pivot and anchor as x/y pairs, plus width
 * and height.
 */
using System;

namespace com.norvedor.videobingo
{
  public class UISkinVec2
  {
    public float x { get; set; }
    public float y { get; set; }

  }

  public class UIRectTransformVO
  {
    public UISkinVec2 pivot { get; set; }
    public UISkinVec2 anchor { get; set; }
    public float width { get; set; }
    public float height { get; set; }
    public String gameObjectName { get; set; }
    public String path { get; set; }

    /// <summary>
    /// path is not printed, and UISkinVec2 has no ToString, so a set pivot or anchor prints as its
    /// type name.
    /// </summary>
    public override string ToString()
    {
      return String.Format("[UIRectTransform: pivot={0}, anchor={1}, width={2}, height={3}, gameObjectName={4}]", pivot, anchor, width,height, gameObjectName);
    }
  }
}
