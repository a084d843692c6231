/*
 * Dialog payload whose type is always "HelpScreenVO", with no other data.
 */
using System;
using UnityEngine;

namespace com.norvedor.videobingo
{
  public class DialogHelpScreenVO : IDialogVO
  {
    public String type
    {
      get { return "HelpScreenVO"; }
    }

    public DialogHelpScreenVO()
    {
    }
  }
}
