/*
 * Shows the meta game after the loading screen is hidden, and sets up the shared meta-game views.
 * Initialize adds a one-time handler to the hide-loading signal and then dispatches the
 * session-state update. Dispose removes that handler in case it never fired. Start, called by
 * Unity, hides or initialises the collections panel and the click handler according to the binder.
 * It then initialises the FTUE view and the milestone popup.
 */
using System;

using UnityEngine;

using Zenject;

using com.norvedor.videobingo.meta;

namespace com.norvedor.videobingo
{
  public class MetaGameInitialiser : VBMonoBehaviour, IInitializable, IDisposable
  {
    [ Inject ]
    private MetaGameBinder binder;

    [ Inject ]
    private ProgressionModel progressionModel;

    [ Inject ]
    private UpdateMetaGameSessionState updateMetaGameSessionState;

    [ Inject ]
    private ShowMetaGame showMetaGame;

    [ Inject ]
    private HideLoadingScreenSignal hideLoadingScreen;

    [ Inject ]
    public MetaGameObjectRefs metaGameObjectRefs { get; set; }
    public IsSaveMetaGameData isSaveMetaGameData;
    
    public enum IsSaveMetaGameData
    {
      No,
      Yes
    }
    public void Initialize()
    {
      // The theme's own session state first (its Show command reads the mini-game state of its type): its command
      // hides the loading screen once the state is in, then the meta game shows.
      hideLoadingScreen.AddOnce( ShowMetaGame );
      updateMetaGameSessionState.Dispatch();
    }

    private void ShowMetaGame()
    {
      showMetaGame.Dispatch();
    }

    private void Start()
    {
      InitSharedViews();
    }

    public void InitSharedViews()
    {
      // The collections panel is only ever deactivated here; when collections are enabled it keeps
      // its scene state.
      if ( !binder.EnableCollections() )
      {
        metaGameObjectRefs.GetCollectionsPanel().SetActive( false );
      }

      if ( binder.EnableClickHandler() )
      {
        metaGameObjectRefs.GetClickHandler().GetComponent<ClickHandler>().Init();
      }
      else
      {
        metaGameObjectRefs.GetClickHandler().SetActive( false );
      }

      metaGameObjectRefs.GetFTUEView().Init();
      metaGameObjectRefs.GetMileStoneCompletePopup().Init();
      var e = progressionModel.isMetaGameActive;
    }
    public void Dispose()
    {
      hideLoadingScreen.RemoveListener( ShowMetaGame );
    }
  }
}
