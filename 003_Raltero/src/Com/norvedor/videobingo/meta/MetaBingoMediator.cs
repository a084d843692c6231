/*
 * Drives the meta bingo screen between spins. A ProcessMetaSpinResult signal either loads the next
 * card's symbols and daub states or, when availableCount is zero, re-enables the back and help
 * buttons. On a reset the card first slides in, and its move-in event then dispatches
 * OnUpdateDaubbedData. A PlayMetaBingoAnimation signal highlights the won patterns, plays sound
 * and coins and reports progress. It then either runs the one-time game-end sequence or waits and
 * slides the card out, and the move-out event dispatches MetaBingoResetCard. Anticipation requests
 * go straight to the card.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace com.norvedor.videobingo.meta
{
  public class MetaBingoMediator : VBSceneMediator
  {
    [Inject]
    private CommonGameObjectRefs commonGameObjectRefs;

    [Inject]
    public MetaBingoView view
    {
      get { return _view; }
      set
      {
        _view = value;
        base.view = value;
      }
    }

    [Inject]
    public ConfigModel configModel { get; set; }

    [Inject]
    public MetaBingoTheme1Model metaBingoModel { get; set; }

    [Inject]
    public ProcessMetaSpinResult processMetaSpinResult { get; set; }

    [Inject]
    public PlayMetaBingoAnimation playMetaBingoAnimation { get; set; }

    [Inject]
    public OnMetaGameProgressUpdate onMetaGameProgressUpdate { get; set; }

    [Inject]
    public MetaBingoResetCard metaBingoResetCard { get; set; }

    [Inject]
    public OnUpdateDaubbedData onUpdateDaubbedData { get; set; }

    [Inject]
    public ShowAnticipationHighlightSignal showAnticipationHighlightSignal { get; set; }

    [Inject]
    public MetaBingoAssets assetManager { get; set; }

    [Inject]
    public MetaGameObjectRefs metaGameObjectRefs { get; set; }

    private MetaBingoView _view;
    private bool _isMetaGameAnimCompleted { get; set; }

    public override void OnInit()
    {
      base.OnInit();

      // Guard that lets the game-end sequence start at most once in this mediator's lifetime.
      _isMetaGameAnimCompleted = false;

      view.metaGameObjectRefs = metaGameObjectRefs;

      // The shared asset holder gets its sprite cache here and builds the name map before any
      // UpdateSymbols call looks up a sprite.
      assetManager.References = view.AssetList;
      assetManager.References.Init();

      view.InitView();
      view.InitDeviceSpecificCmpts(configModel.isPhone);
      view.onCardMoveIn.AddListener(OnCardMoveIn);
      view.onCardMoveOut.AddListener(OnCardMoveOut);

      processMetaSpinResult.AddListener(OnProcessMetaSpinResult);
      playMetaBingoAnimation.AddListener(OnPlayMetaBingoAnimation);
      showAnticipationHighlightSignal.AddListener(OnShowAnticipation);
    }

    private void OnShowAnticipation(int cellId)
    {
      view.card.UpdateHighlightsForCellId(cellId);
    }

    private void OnPlayMetaBingoAnimation(List<int> patternIds)
    {
      foreach (int count in patternIds)
      {
        // Each pattern's overlay is a flat mask whose index is a cell id, so a 1 at indexes 0 and
        // 6 highlights cells 0 and 6.
        List<int> overlay = Utility.ToList(metaBingoModel.GetPatternById(count).overlay);

        for (int i = 0; i < overlay.Count; i++)
        {
          if (overlay[i] == 1)
          {
            view.card.UpdateBingoHiglightForCellId(i);
          }
        }
      }

      if (metaBingoModel.isMetaGameCompleted)
      {
        //play metagame win fanfare sfx
        commonGameObjectRefs.GetAudioController().PlaySound("MUSIC_Collection_Completion_Fanfare", false);
      }
      else
      {
      //play bingo match noise   
        commonGameObjectRefs.GetAudioController().PlaySound("SFX_MetaBingo", false);
       }

      view.PlayCoinAnimation(metaBingoModel.tokensEarned);
      // The bingo count is read from the first daub data entry only.
      onMetaGameProgressUpdate.Dispatch(metaBingoModel.resultVo.metaDaubData[0].currentBingoCount, metaBingoModel.maxProgress);

      // Once the flag is set, later wins fall through to the normal card reset.
      if (metaBingoModel.isMetaGameCompleted && !_isMetaGameAnimCompleted)
      {
        _isMetaGameAnimCompleted = true;
        // Returning here skips ResetCard, so the card does not move out after the game is
        // completed.
        StartCoroutine(TriggerGameEndScenario());
        return;
      }

      StartCoroutine(ResetCard());
    }

    /// <summary>
    /// Two seconds after the win the bonus coins and fanfare play. Four seconds later another
    /// coroutine waits two more before the end popup, so the popup appears about 8 s after the win.
    /// </summary>
    private IEnumerator TriggerGameEndScenario()
    {
      yield return new WaitForSeconds(2f);
      view.PlayCoinAnimation(metaBingoModel.metaGameCompleteBonusTokens);
      view.PlayFanFare();
      yield return new WaitForSeconds(4f);
      StartCoroutine(TriggerEndGamePopup());

    }

    private IEnumerator TriggerEndGamePopup()
    {
      yield return new WaitForSeconds(2f);
      view.ShowMetaGameEndPopup(true);
    }

    private IEnumerator ResetCard()
    {
      // The card leaves 4 s after the win, and the reset signal follows only when the view reports
      // that the move-out has happened.
      yield return new WaitForSeconds(4f);
      view.MoveCardOut();
    }

    private void OnCardMoveOut()
    {
      metaBingoResetCard.Dispatch();
    }

    private void OnCardMoveIn()
    {
      onUpdateDaubbedData.Dispatch();
    }

    /// <summary>
    /// While availableCount is above zero the back and help buttons are disabled and the card is
    /// loaded; at zero the buttons are re-enabled and nothing else changes.
    /// </summary>
    private void OnProcessMetaSpinResult(bool isReset)
    {
      if (metaBingoModel.availableCount > 0)
      {
        view.EnableBackToBingoBtn(false);
        metaGameObjectRefs.GetMetagameHelpBtn().interactable = false;
        VBMetaBingoDaubData daubData = metaBingoModel.GetDaubData();
        // Both configs pass through Utility.Transpose and Utility.ToList to become flat lists
        // indexed by cell id, the form UpdateSymbols and UpdateDaubState read.
        view.card.UpdateSymbols(Utility.ToList(Utility.Transpose(Utility.StrToIntList(daubData.cardConfig))));
        view.card.UpdateDaubState(Utility.ToList(Utility.Transpose(daubData.daubConfig)));

        // On a reset the daubed-data signal waits for the card's move-in event instead of firing
        // at once.
        if (isReset)
        {
          view.MoveCardIn();
          return;
        }

        onUpdateDaubbedData.Dispatch();
      }
      else
      {
        view.EnableBackToBingoBtn(true);
        metaGameObjectRefs.GetMetagameHelpBtn().interactable = true;
      }
    }

    public override void Cleanup()
    {
      try
      {
        base.Cleanup();

        view.onCardMoveIn.RemoveListener(OnCardMoveIn);
        view.onCardMoveOut.RemoveListener(OnCardMoveOut);

        processMetaSpinResult.RemoveListener(OnProcessMetaSpinResult);
        playMetaBingoAnimation.RemoveListener(OnPlayMetaBingoAnimation);
        showAnticipationHighlightSignal.RemoveListener(OnShowAnticipation);
      }
      catch (System.Exception e)
      {
        VBLog.LogHandledException(new LogException("[MetaBingoMediator]: Cleanup: Error", e));
      }
    }
  }
}
