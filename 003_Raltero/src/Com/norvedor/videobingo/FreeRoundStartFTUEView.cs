/*
 * Exposes the yes and no buttons that its mediator listens to.
 */
using UnityEngine.UI;

namespace com.norvedor.videobingo
{
	public class FreeRoundStartFTUEView : DialogSceneView 
	{
		public Button YesBtn;
		public Button NoBtn;
		
		public override void Unload()
		{
			base.Unload();
		}
	}
}
