/*
 * Data shapes for a sequence of dialog popups. FTUEDialogVO holds a list of FTUEDailogData
 * entries, each with an asset name, text or a text path, a highlight naming a game object and a
 * toggle id, transform entries giving position and rotation for named game objects, and type/value
 * action pairs.
 */
using System;
using System.Collections.Generic;

namespace com.norvedor.videobingo
{
  public class DialogAction
  {
    public String type { get; set; }
    public String value { get; set; }
  }

  public class DialogComponentTransform
  {
    public String gameObject { get; set; }
    public float x { get; set; }
    public float y { get; set; }
    public float rotationX { get; set; }
    public float rotationY { get; set; }
    public float rotationZ { get; set; }
  }

  public class DialogHighlight
  {
    public String gameObject { get; set; }
    public int toggleId { get; set; }
  }

  /// <summary>
  /// Derives from DialogVO, so each popup carries its own type string besides the outer dialog's.
  /// </summary>
  public class FTUEDailogData : DialogVO
  {
    public String assetName { get; set; }
    public String text { get; set; }
    public string textPath { get; set; }
    public DialogHighlight highlight { get; set; }
    public List<DialogComponentTransform> transforms { get; set; }
    public List<DialogAction> actions { get; set; }
  }

  public class FTUEDialogVO : DialogVO
  {
    public List<FTUEDailogData> popups { get; set; }
  }
}
