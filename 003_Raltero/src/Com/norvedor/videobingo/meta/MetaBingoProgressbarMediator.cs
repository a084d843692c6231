/*
 * Keeps the progress bar view in step with meta game signals. Progress updates set the bingo count
 * and advance the bar, UpdateMetaBingoCount writes the count text directly, and OnShowMetaGame
 * replays the tokens animation.
 */
using System;
using Zenject;

namespace com.norvedor.videobingo.meta
{
  public class MetaBingoProgressbarMediator : VBSceneMediator
  {
    [Inject]
    public MetaBingoProgressbarView view
    {
      get { return _view; }
      set
      {
        _view = value;
        base.view = _view;
      }
    }
    
    [Inject]
    public MetaBingoTheme1Model metaBingoModel { get; set; }

    [Inject]
    public OnMetaGameProgressUpdate onMetaGameProgressUpdate { get; set; }
    
    [Inject]
    public UpdateMetaBingoCount updateMetaBingoCount { get; set; }

    [Inject]
    public OnShowMetaGame onShowMetaGame { get; set; }
    
    private MetaBingoProgressbarView _view;

    public override void OnInit()
    {
      base.OnInit();
      
      view.InitView();

      onMetaGameProgressUpdate.AddListener(OnProgressData);
      // The view method itself is the listener, so Cleanup must remove the same method.
      updateMetaBingoCount.AddListener(view.UpdateMetaBingoCount);
      onShowMetaGame.AddListener(OnShowMetaGame);
    }

    private void OnShowMetaGame()
    {
      view.PlayTokensAnim();
    }
    
    public void OnProgressData(float collected, float required)
    {
      // For example, 3 collected of 5 required gives 0.6. A required value of 0 gives Infinity or
      // NaN under float rules; NaN fails the check below, while the view clamps Infinity to 1.
      float percent = collected / required;
      // The displayed count comes from the model, not from collected.
      int bingoCount = metaBingoModel.currentBingoCount;

      view.UpdateMetaBingoCount(bingoCount);

      // Zero progress leaves the bar unchanged, so this path never reaches the view's zero-reset
      // branch.
      if (percent > 0)
      {
        view.UpdateProgress(percent);
      }
    }
    
    public override void Cleanup()
    {
      try
      {
        base.Cleanup();
        
        onMetaGameProgressUpdate.RemoveListener(OnProgressData);
        updateMetaBingoCount.RemoveListener(view.UpdateMetaBingoCount);
        onShowMetaGame.RemoveListener(OnShowMetaGame);
      }
      catch (Exception e)
      {
        VBLog.LogHandledException(new LogException("[MetaBingoProgressbarMediator]: Cleanup: Error", e));
      }
    }

    private void OnEnterMetaGame()
    {
      view.PlayTokensAnim();
    }

    private void OnLeaveMetaGame()
    {}
  }
}
