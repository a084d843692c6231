/*
 * Gives each card cell the audio controller. Only the cell whose id is 12 also shows its count
 * text and keeps it in step with signals: UpdateMetaDaubCount sets the number,
 * PlayMetaBingoAnimation hides it, and MetaBingoResetCard shows it again. Every other cell gets no
 * listeners, so its count stays hidden after the cell's InitView.
 */
using System;
using System.Collections.Generic;
using Zenject;

namespace com.norvedor.videobingo.meta
{
  public class MetaBingoCellMediator : VBSceneMediator
  {
    [Inject]
    private VBAudioController vbAudioController;

    [Inject]
    public MetaBingoCellView view
    {
      get { return _view; }
      set
      {
        _view = value;
        base.view = value;
      }
    }

    [Inject]
    public UpdateMetaDaubCount updateMetaDaubCount { get; set; }

    [Inject]
    public PlayMetaBingoAnimation playMetaBingoAnimation { get; set; }

    [Inject]
    public MetaBingoResetCard metaBingoResetCard { get; set; }

    private MetaBingoCellView _view;

    public override void OnInit()
    {
      base.OnInit();

      view.InitView();
      // Assigned after InitView; the cell uses it when a daub bounce plays its sound.
      view.vbAudioController = vbAudioController;
      // hide count text except center cell
      if (view.id == 12)
      {
        view.count.gameObject.SetActive(true);

        // Puts 0 in the text before any count signal arrives.
        OnUpdateCount(0);
        updateMetaDaubCount.AddListener(OnUpdateCount);
        playMetaBingoAnimation.AddListener(OnPlayMetaBingoAnimation);
        metaBingoResetCard.AddListener(OnMetaBingoCardReset);
      }
    }

    public override void Cleanup()
    {
      try
      {
        base.Cleanup();

        // These removals run for every cell, including cells that never subscribed.
        updateMetaDaubCount.RemoveListener(OnUpdateCount);
        playMetaBingoAnimation.RemoveListener(OnPlayMetaBingoAnimation);
        metaBingoResetCard.RemoveListener(OnMetaBingoCardReset);
      }
      catch (Exception e)
      {
        VBLog.LogHandledException(new LogException("[MetaBingoCellMediator]: Cleanup: Error", e));
      }
    }

    private void OnMetaBingoCardReset()
    {
      view.count.gameObject.SetActive(true);
    }

    private void OnPlayMetaBingoAnimation(List<int> patternId)
    {
      view.count.gameObject.SetActive(false);
    }

    private void OnUpdateCount(int count)
    {
      view.count.text = count.ToString();
    }
  }

  public class UpdateMetaBingoCount : zenject.Signal<int>
  {

  }
}
