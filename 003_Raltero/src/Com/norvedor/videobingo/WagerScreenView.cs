/*
 * Wager screen root view that requires an OrderedExecution on the same GameObject and calls its
 * Init during InitView; Cleanup drops the reference after the base cleanup.
 */
using UnityEngine;

namespace com.norvedor.videobingo
{
    [RequireComponent(typeof(OrderedExecution))]
    public class WagerScreenView : VBSceneView
    {
        OrderedExecution _exec;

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
            _exec = null;
        }
    }
}
