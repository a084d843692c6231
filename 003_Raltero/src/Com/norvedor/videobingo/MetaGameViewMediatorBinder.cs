/*
 * Pairs each meta-game view type with its mediator through BindViewMediator, then passes itself to
 * the inspector-assigned metaGameBinder so it can register further view-mediator pairs the same
 * way.
 */
using UnityEngine;
using com.norvedor.videobingo.meta;
using com.norvedor.videobingo.zenject;
using TMPro;
namespace com.norvedor.videobingo
{
  public class MetaGameViewMediatorBinder : ViewMediatorBinder
  {
    [SerializeField] private MetaGameBinder metaGameBinder;
    public override void InstallViewMediatorBindings()
    {
      // The fixed pairs are bound first; metaGameBinder's pairs follow, all through this same
      // binder.
      BindViewMediator<MetagameContainer, MetagameContainerMediator>();
      BindViewMediator<MetagameFTUEView, MetagameFTUEMediator>();
      BindViewMediator<MetagameFTUEDialogSceneView, MetagameFTUEDialogSceneMediator>();
      BindViewMediator<MilestoneCompletePopup, MilestoneCompletePopupMediator>();
      BindViewMediator<CollectionPanelSceneView, CollectionPanelSceneMediator>();
      BindViewMediator<CollectionsDialogSceneView, CollectionsDialogSceneViewMediator>();
      BindViewMediator<CollectionSceneView, CollectionSceneViewMediator>();
      InstallThemeSpecificViewMediatorBindings();
    }
    /// <summary>
    /// If metaGameBinder was not assigned in the inspector, this call throws
    /// NullReferenceException.
    /// </summary>
    private void InstallThemeSpecificViewMediatorBindings()
    {
      metaGameBinder.InstallViewMediatorBindings(this);
    }
    
  }
}
