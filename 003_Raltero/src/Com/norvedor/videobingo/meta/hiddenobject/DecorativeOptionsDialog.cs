/*
 * A dialog view with two option buttons and two image lists. Cleanup destroys each image in both
 * lists, then clears and nulls the lists before running the base cleanup.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace com.norvedor.videobingo.meta.hiddenobject
{
	public class DecorativeOptionsDialog : DialogSceneView
	{
		public Button option1, option2;
		public List<Image> options1, options2;

		public override void OnLoad ()
		{
			base.OnLoad ();
		}

		public override void Cleanup ()
		{
			try
			{
				if (options1 != null)
				{
					foreach (var v in options1)
						UnityEngine.Object.Destroy (v);
					options1.Clear ();
					options1 = null;
				}

				if (options2 != null)
				{
					foreach (var v in options2)
						UnityEngine.Object.Destroy (v);
					options2.Clear ();
					options2 = null;
				}

				base.Cleanup ();
			}
			catch (Exception e)
			{
				// If a Destroy or the base cleanup throws, the error is logged and swallowed, and
				// base.Cleanup may never run.
				VBLog.LogHandledException (new LogException ("[DecorativeOptionsDialog]: Cleanup: Error", e));
			}
		}
	}
}
