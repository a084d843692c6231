/*
 * Skin description for one UI object found by name and path: sprite, local scale, text with font,
 * size, best-fit range, colour and outlines, and Spine skeleton, animation, loop and time-scale
 * settings. SkinColor holds four float channels; UISkinOutline pairs an outline colour with an x/y
 * effect distance.
 */
using System;
using System.Collections.Generic;

namespace com.norvedor.videobingo
{
  public class SkinColor
  {
    /// <summary>
    /// Channels are plain floats in the order a, r, g, b; no range is enforced.
    /// </summary>
    public float a { get; set; }
    public float r { get; set; }
    public float g { get; set; }
    public float b { get; set; }
  }

  public class UISkinOutline
  {
    public SkinColor outlineColor { get; set; }
    public UISkinVec2 effectDistance { get; set; }

  }

  public class UISkinVO
  {

    public String gameObjectName { get; set; }
    public List<UISkinOutline> fontOutlines { get; set; }
    public String path { get; set; }
    public String sprite { get; set; }
    public UISkinVec2 localScale { get; set; }
    public String font { get; set; }
    public String text { get; set; }
    public int fontSize { get; set; }
    public bool bestFit { get; set; }
    public int minFontSize { get; set; }
    public int maxFontSize { get; set; }
    public SkinColor fontColor { get; set; }
    public String spineSkeletonData { get; set; }
    public float spineSkeletonDataScale { get; set; }
    public String spineAnimation { get; set; }
    public bool spineLoop { get; set; }
    public float spineTimeScale { get; set; }

    /// <summary>
    /// Prints only the name, path, sprite and Spine skeleton name; font, colour and outline values
    /// are left out.
    /// </summary>
    public override string ToString()
    {
      return String.Format("[UISkinVO: gameObjectName={0}, path={1}, sprite={2}, spine={3}]", gameObjectName, path, sprite, spineSkeletonData);
    }
  }
}
