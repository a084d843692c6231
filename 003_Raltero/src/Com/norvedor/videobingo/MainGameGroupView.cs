using UnityEngine;
using UnityEngine.UI;

namespace com.norvedor.videobingo
{
    /// <summary>
    /// A class to show a parent shell object for the main screen hud items. Nothing but that.
    /// </summary>
    public class MainGameGroupView : VBSceneView
    {
        /// <summary>
        /// It adds nothing beyond the base initialisation.
        /// </summary>
        public override bool InitView()
        {
            return base.InitView();
        }
    }
}
