/*
 * Mediator for a dice-board bucket item. The injected view is also handed to the base mediator,
 * and on init the view is initialised, which leaves the bucket hidden until something shows it.
 */
using com.norvedor.CommonRewards;
using com.norvedor.CommonRewards.VO;
using com.norvedor.videobingo.view;
using FrameLib;
using FrameLib.VO;
using strange.extensions.mediation.impl;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta.diceBoard
{
    public class DiceBoardBucketItemMediator : VBSceneMediator
    {
        private DiceBoardBucketItemView _view;
        
        [Inject]
        public DiceBoardBucketItemView view
        {
            get
            {
                return _view;
            }
            set
            {
                _view = value;

                // Keeps the base class's view reference on this same instance, so base mediator
                // logic acts on this view.
                base.view = _view;
            }
        }
        
        public override void OnInit()
        {
            base.OnInit();
            
            view.InitView();
        }

        public override void Cleanup()
        {
            try{
                
            }finally{
                base.Cleanup();
            }
        }
    }
}
