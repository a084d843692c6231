/*
 * Dialog payload whose type is always "TLC_FTUE", with no other data.
 */
using System;
using UnityEngine;

namespace com.norvedor.videobingo
{
  public class TLC_FTUE_DialogVO : IDialogVO
  {
    public String type
    {
      get { return "TLC_FTUE"; }
    }

    public TLC_FTUE_DialogVO()
    {
    }
  }
}
