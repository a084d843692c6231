/*
 * Keeps the metagame button's progress bar in step with metagame progress updates, showing the
 * fraction collected over required.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo
{
    public class MetagameBtnMediator : VBSceneMediator
    {
        private MetagameBtnView _view;

        [Inject]
        new public MetagameBtnView view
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

        [Inject] public com.norvedor.videobingo.meta.OnMetaGameProgressUpdate OnMetaGameProgressUpdate { get; set; }

        public override void OnInit()
        {
            // InitView finds the bar and sets it to half, so it must come before SetProgress; the
            // 0 set below then replaces that half.
            view.InitView();

            OnMetaGameProgressUpdate.AddListener(onEnterMaingame);

            _view.SetProgress(0);

            base.OnInit();
        }

        public override void Cleanup()
        {
            try
            {
                OnMetaGameProgressUpdate.RemoveListener(onEnterMaingame);
                base.Cleanup();
            }
            catch (Exception e)
            {
                VBLog.LogHandledException(new LogException("[MetagameBtnMediator]: Cleanup: Error", e));
            }
        }

        private void onEnterMaingame(float collected, float required)
        {
            // For example 3 of 12 gives 0.25; Image.fillAmount clamps to 0–1, so 15 of 12 still
            // shows a full bar.
            _view.SetProgress(collected / required);
        }

    }
}
