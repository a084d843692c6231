/*
 * Instantiates the configured win emphasis prefab through the injected instantiator. It takes the
 * WinEmphasisView from the prefab's root and passes Complete to it, so the task finishes when the
 * view reports its animation done. The injected Init must run before Execute, and the prefab root
 * must carry a WinEmphasisView.
 */
using Raltero.Slots.GameStates.SerializableConfig;
using Raltero.Slots.Sequences;
using UnityEngine;
using Zenject;

namespace Raltero.Slots.WinPresentation.Features.WinEmphasis.Tasks
{
    [SPKTask("ShowWinEmphasisTask")]
    public class ShowWinEmphasisTask : AbstractTask
    {
        #region Fields
        private IInstantiator _instantiator;
        private WinComponentsConfigVO _winComponentsConfigVo;

        private GameObject _winEmphasisGameObject;
        private WinEmphasisView _winEmphasisView;
        #endregion

        #region AbstractTask
        [Inject]
        public void Init(IInstantiator instantiator, WinComponentsConfigVO winComponentsConfigVo)
        {
            _instantiator = instantiator;
            _winComponentsConfigVo = winComponentsConfigVo;
        }

        public override void Execute()
        {
            _winEmphasisGameObject = _instantiator.InstantiatePrefab(_winComponentsConfigVo.winEmphasisPrefab);
            _winEmphasisView = _winEmphasisGameObject.GetComponent<WinEmphasisView>();
            _winEmphasisView.ShowWinEmphasis(Complete);
        }
        #endregion
    }
}
