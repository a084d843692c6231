/*
 * Base scene view that owns the init signal its VBSceneMediator listens for, records its starting
 * local position and provides empty hooks for mediator calls. Awake, Start and SetMediator are
 * sealed, so every scene view links to its mediator in the same way.
 */
using UnityEngine;
using com.norvedor.videobingo.zenject;

namespace com.norvedor.videobingo {
	public abstract class VBSceneView : View 
    {
        #region Properties

        [HideInInspector]
        public Vector3 initPosition;

        public Signal initViewSignal = new Signal();

        public int UIObjectId { get; set; }

        #endregion;

        #region Lifecycle

        protected sealed override void Awake()
        {
            base.Awake();
        }

        protected sealed override void Start()
        {
            base.Start();
        }

        /// <summary>
        /// The cast throws InvalidCastException for any mediator that is not a VBSceneMediator.
        /// </summary>
        public sealed override void SetMediator(IMediator mediator)
        {
            base.SetMediator(mediator);
            ((VBSceneMediator)mediator).view = this;
        }

        public virtual void Init()
        {
            InitialiseView();
        }

        public override bool InitView()
        {
            initPosition = gameObject.transform.localPosition;
            return true;
        }

        public virtual void PauseView() { }

        public virtual void ResumeView() { }

        public virtual void ResetView(ResetViewVO vo) { }

        public virtual void ResetViewPosition(ResetViewPositionVO vo) { }

        public virtual void PlayGameOverAnim(GameOverDataVO vo) { }

        public virtual void PlayGameStartAnim(GameStartDataVO vo) { }

        public virtual void OnToggle(bool val) { }

        public virtual void ToggleInteraction(InteractionVO vo)
        {
            // This is a bit test. With UIObjectId 4 and toggleObjectId 6, 6 & 4 is 4, so the view
            // toggles. A UIObjectId of 0 matches every mask.
            if ((UIObjectId & vo.toggleObjectId) == UIObjectId)
            {
                OnToggle(vo.value);
            }
        }

        /// <summary>
        /// After this, initViewSignal is null, so the mediator's Cleanup, which clears its
        /// listeners, has to run first.
        /// </summary>
        public override void Cleanup()
        {
            initViewSignal = null;
        }
        #endregion
    }
}
