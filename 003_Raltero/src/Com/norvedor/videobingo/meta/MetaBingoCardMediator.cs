/*
 * Links the card view to auto daubs. On init it prepares the view and gives it the shared asset
 * holder. Each PlayMetaBingoAutoDaub signal then animates the cell with the daub's id, and
 * OnPlayAutoDaubCellComplete fires once that cell's animation calls back.
 */
using System;
using UnityEngine;
using Zenject;

namespace com.norvedor.videobingo.meta
{
  public class MetaBingoCardMediator : VBSceneMediator
  {
    [Inject]
    public MetaBingoCardView view
    {
      get { return _view; }
      set
      {
        // Both fields must hold the same view, because the base class works through base.view
        // while this class uses the typed property.
        _view = value;
        base.view = value;
      }
    }

    [Inject]
    public MetaBingoTheme1Model metaBingoModel { get; set; }

    [Inject]
    public PlayMetaBingoAutoDaub playMetaBingoAutoDaub { get; set; }

    [Inject]
    public OnPlayAutoDaubCellComplete onPlayAutoDaubCellComplete  { get; set; }

    [Inject]
    public MetaBingoAssets assetManager { get; set; }

    private MetaBingoCardView _view;

    public override void OnInit()
    {
      base.OnInit();

      view.InitView();
      view.assetManager = assetManager;

      playMetaBingoAutoDaub.AddListener(OnPlayAutoDaub);
    }

    private void OnPlayAutoDaub(VBMetaBingoDaub daubCell)
    {
      view.PlayAutoDaub(daubCell.GetCellId(), OnDaubAnimComplete);
    }

    private void OnDaubAnimComplete()
    {
      onPlayAutoDaubCellComplete.Dispatch();
    }

    public override void Cleanup()
    {
      try
      {
        // Listener removal is inside the try, so if base.Cleanup throws, the listener stays
        // subscribed and the exception is only logged.
        base.Cleanup();
        playMetaBingoAutoDaub.RemoveListener(OnPlayAutoDaub);
      }
      catch (Exception e)
      {
        VBLog.LogHandledException(new LogException("[MetaBingoCardMediator]: Cleanup: Error", e));
      }
    }
  }

  /// <summary>
  /// The int payload is a cell id, which MetaBingoMediator turns into an anticipation highlight on
  /// that card cell.
  /// </summary>
  public class ShowAnticipationHighlightSignal : zenject.Signal<int>
  {

  }
}
