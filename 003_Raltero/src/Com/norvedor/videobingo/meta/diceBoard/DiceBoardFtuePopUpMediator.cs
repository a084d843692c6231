/*
 * Mediator for a dice-board FTUE pop-up. It starts the pop-up hidden and shows it when a
 * ShowDiceBoardFtue signal carries this view's ftueId. On the OK button it dispatches
 * HideDiceBoardFtue and hides the pop-up again. Cleanup removes both listeners added in OnInit.
 */
using System;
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
    public class DiceBoardFtuePopUpMediator : VBSceneMediator
    {
        private DiceBoardFtuePopUpView _view;

        [Inject]
        public DiceBoardFtuePopUpView view
        {
            get
            {
                return _view;
            }
            set
            {
                _view = value;

                base.view = _view;
            }
        }

        [Inject]
        public ShowDiceBoardFtue showDiceBoardFtue { get; set; }

        [Inject]
        public HideDiceBoardFtue hideDiceBoardFtue { get; set; }

        public override void OnInit()
        {
            base.OnInit();

            view.InitView();

            view.HideFtuePopUp();

            view.okButton.onClick.AddListener(OnOkButtonClick);

            // Every pop-up mediator receives every ShowDiceBoardFtue dispatch; OnShowFtue filters
            // by id so only the matching pop-up opens.
            showDiceBoardFtue.AddListener(OnShowFtue);
        }

        public void OnShowFtue(int ftueId)
        {
            if(view.ftueId == ftueId)
            {
		        view.ShowFtuePopUp();
            }
        }

        public void OnOkButtonClick()
        {
            // Clicks are ignored while this GameObject is inactive in the hierarchy, so an
            // inactive pop-up neither dispatches the hide signal nor hides again.
            if(gameObject.activeInHierarchy)
            {
		        hideDiceBoardFtue.Dispatch();

                view.HideFtuePopUp();
            }
        }

        public override void Cleanup()
        {
            try
            {
                view.okButton.onClick.RemoveListener(OnOkButtonClick);

                showDiceBoardFtue.RemoveListener(OnShowFtue);
            }
            catch(Exception exp)
            {
                // A failure while removing listeners is logged, and base.Cleanup still runs in
                // finally.
                VBLog.LogHandledException(new LogException("[DiceBoardFtuePopUpMediator]: Cleanup: Error : ", exp));
            }
            finally
            {
                base.Cleanup();
            }
        }
    }
}
