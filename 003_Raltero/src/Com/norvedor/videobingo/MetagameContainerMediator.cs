/*
 * Mediator for the meta-game container. On init it shows and wires the help button only when the
 * new toolbar is active, wires the back-to-bingo button, and listens to the view's saveMeta
 * signal. A back-to-bingo click first sends a click analytic. Both that click and a save request
 * from the view end in SaveMetaGameData, which unhooks the back button and forwards the flag on
 * SaveMetaGameDataSignal. Cleanup removes these subscriptions and logs any exception instead of
 * throwing.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using Zenject;

using com.norvedor.videobingo.meta;

namespace com.norvedor.videobingo
{
  public class MetagameContainerMediator : VBSceneMediator
  {
    private MetagameContainer _view;

    [ Inject ]
    private CommonGameObjectRefs commonGameObjectRefs;

    [ Inject ]
    private DialogManager dialogManager;

    /// <summary>
    /// The setter points both the typed _view and the base mediator's view at the same object, so
    /// base code and this class work on one view.
    /// </summary>
    [ Inject ]
    public new MetagameContainer view
    {
      get
      {
        return _view;
      }
      set
      {
        _view     = value;
        base.view = _view;
      }
    }

    [ Inject ]
    public ConfigModel configModel { get; set; }

    [ Inject ]
    public SaveMetaGameDataSignal saveMetaData { get; set; }

    [ Inject ]
    public SignalCreateDialogHelpScreen signalCreateDialogHelpScreen { get; set; }

    [ Inject ]
    public MetaGameObjectRefs metaGameObjectRefs { get; set; }

    [ Inject ]
    public GameModel gameModel { get; set; }

    [ Inject ]
    public IContainerManager containerManager { get; set; }

    private OnCardsReady     _onCardsReady;
    private GameOverSignal   _onGameOver;
    private OnDaubCollectible     _onDaubCollectible;
    private int              _collectiblesEarned;
    private UnityEngine.UI.Button backToBingoBtn;

    public override void OnInit()
    {
      base.OnInit();
      // InitView creates saveMeta, so it has to run before the listener is added at the end of
      // this method.
      view.InitView();
     
      Button backToToolBarBtn = metaGameObjectRefs.GetMetagameHelpBtn();
      backToToolBarBtn.gameObject.SetActive( configModel.IsNewToolbarActive );

      if ( configModel.IsNewToolbarActive )
      {
        backToToolBarBtn.onClick.AddListener( OnHelpButtonClicked );
      }
      backToBingoBtn = metaGameObjectRefs.GetBackToBingoBtn();
      backToBingoBtn.onClick.AddListener( OnBackToBingoClicked );
      view.saveMeta.AddListener( SaveMetaGameData );
    }

    private void OnBackToBingoClicked()
    {
      containerManager.SendAnalyticSignal( new ButtonClickAnalyticSignal( containerManager.GetTokenBalance(), containerManager.GetCreditBalance(), gameModel.tlcName, gameModel.metagameType, gameModel.VBSessionID, "backToBingo", "metagame_lobby" ) );
      SaveMetaGameData( isBackToBingoClicked: true );
    }

    private void SaveMetaGameData( bool isBackToBingoClicked )
    {
      // After the first save, further back-to-bingo clicks no longer trigger one; a save requested
      // by the view still dispatches each time.
      backToBingoBtn.onClick.RemoveListener( OnBackToBingoClicked );
      saveMetaData.Dispatch( isBackToBingoClicked );
    }

    private void OnGameStarts()
    {
      _collectiblesEarned = 0;
    }

    private void OnDaubCollectible( CollectibleDaubVO vo )
    {
      _collectiblesEarned += 1;
    }

    private void OnHelpButtonClicked()
    {
      containerManager.SendAnalyticSignal( new ButtonClickAnalyticSignal( containerManager.GetTokenBalance(), containerManager.GetCreditBalance(), gameModel.tlcName, gameModel.metagameType, gameModel.VBSessionID, "help", "metagame_lobby" ) );
      // Pressing help while the help screen is the current dialog closes it instead of opening a
      // second one, so the button acts as a toggle.
      if ( dialogManager.CurrentDialog != null && dialogManager.CurrentDialog.vo.type == "HelpScreenVO" )
      {
        VBLog.LeaveBreadcrumb( $"[MetagameContainerMediator]: Helpscreen close" );
        dialogManager.RemoveCurrent();
        return;
      }
      VBLog.LeaveBreadcrumb( $"[MetagameContainerMediator]: Helpscreen open" );
      DialogHelpScreenVO vo = new DialogHelpScreenVO();
      signalCreateDialogHelpScreen.Dispatch( vo, commonGameObjectRefs.GetHelpScreen() );
    }

    public override void Cleanup()
    {
      //Use try catch to prevent breaking dna point
      try
      {
        // This mirrors OnInit, where the help listener was only added when the new toolbar is
        // active.
        if ( configModel.IsNewToolbarActive )
        {
          metaGameObjectRefs.GetMetagameHelpBtn().onClick.RemoveListener( OnHelpButtonClicked );
        }
        view.saveMeta.RemoveListener( SaveMetaGameData );
        backToBingoBtn.onClick.RemoveListener( OnBackToBingoClicked );
        backToBingoBtn = null;
        // base.Cleanup runs last, so if any removal above throws, the catch logs the error and
        // base cleanup is skipped.
        base.Cleanup();
      }
      catch ( Exception e )
      {
        VBLog.LogHandledException( new LogException( "[MetagameContainerMediator]: Cleanup: Error", e ) );
      }
    }
  }
}
