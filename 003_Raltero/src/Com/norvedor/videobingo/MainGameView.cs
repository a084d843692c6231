/*
 * Initializes the OrderedExecution component on the same object when the view starts; InitView
 * throws if that component is missing.
 */
using UnityEngine.UI;

namespace com.norvedor.videobingo
{


    public class MainGameView : VBSceneView
    {
        private OrderedExecution _exec;

        public override bool InitView()
        {
            base.InitView();
            _exec = GetComponent<OrderedExecution>();
            _exec.Init();
            return true;
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }

    }

}
