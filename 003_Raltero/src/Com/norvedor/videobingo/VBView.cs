/*
 * Plain view base with empty pause, resume and reset hooks for VBMediator to call.
 */
using UnityEngine;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo {
    public class VBView : View  
    {
        #region Lifecycle

        protected override void Awake()
        {
            base.Awake();
        }

        protected sealed override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// Always reports success without doing any setup.
        /// </summary>
        public override bool InitView()
        {
            return true;
        }

        /// <summary>
        /// Lets callers run InitialiseView directly.
        /// </summary>
        public void ForceInitView()
        {
            InitialiseView();
        }

        public virtual void PauseView() { }

        public virtual void ResumeView() { }

        public virtual void ResetView() { }

        public override void Cleanup(){ }
        #endregion
    }
}
