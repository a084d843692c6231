/*
 * Handles four boost toggles (wild ball, extra pattern, bonus pattern and combo) by flipping flags
 * on gameModel and asking the view to mark each button. When allowMultipleBoostSelection is false,
 * choosing one single boost clears the other flags. When all three single flags end up true,
 * CheckCombo turns combo on. Combo copies its own value into all three single flags, and choosing
 * any single boost first drops an active combo through DeselectCombo. The view gets the same model
 * instance and refreshes from it on init and on every showWagerScreen signal.
 */
using System;
using Zenject;

namespace com.norvedor.videobingo
{
public class BoostsPanelMediator : VBSceneMediator
{
	private BoostsPanelView _view;
    [Inject] private CommonGameObjectRefs commonGameObjectRefs { get; set; }

	[Inject]
	public BoostsPanelView view
	{
		get => _view;
		set
		{
			_view = value;
			base.view = _view;
		}
	}

	[Inject]
	public GameModel gameModel { get; set; }
	[Inject]
	public ShowWagerScreen showWagerScreen { get; set; }

	public override void OnInit()
	{
		base.OnInit();
		view.InitView();
		// The view shares the model these handlers change, so UpdateStateFromModel sees their
		// edits.
		view.gameModel = (gameModel);
		view.wildBallBtn.onClick.AddListener(OnSelectWildBall);
		view.extraPatternBtn.onClick.AddListener(OnSelectExtraPattern);
		view.bonusPatternBtn.onClick.AddListener(OnSelectBonusPattern);
		view.comboBtn.onClick.AddListener(OnSelectCombo);
		showWagerScreen.AddListener(view.UpdateStateFromModel);
		view.UpdateStateFromModel();
	}

	public override void Cleanup()
	{
		try
		{
            view.wildBallBtn.onClick.RemoveListener(OnSelectWildBall);
            view.extraPatternBtn.onClick.RemoveListener(OnSelectExtraPattern);
            view.bonusPatternBtn.onClick.RemoveListener(OnSelectBonusPattern);
			view.comboBtn.onClick.RemoveListener(OnSelectCombo);
			showWagerScreen.RemoveListener(view.UpdateStateFromModel);
			base.Cleanup();
		}
		catch (Exception e)
		{
			VBLog.LogHandledException(new LogException("[[BoostsPanelMediator]: Cleanup: Error", e));
		}
	}

	/// <summary>
	/// Promotes three separate selections to a combo. For example, with wild ball and extra pattern
	/// on, turning bonus pattern on makes all three true, and OnSelectCombo flips combo from false
	/// to true.
	/// </summary>
	private void CheckCombo()
	{
		if (gameModel.isWildBallSelected && gameModel.isExtraPatternSelected && gameModel.isBonusPatternSelected)
		{
			OnSelectCombo();
		}
	}
	/// <summary>
	/// DeselectCombo runs first, so with combo on, tapping wild ball clears all four flags and the
	/// toggle below leaves wild ball as the only selection.
	/// </summary>
	private void OnSelectWildBall()
	{
		commonGameObjectRefs.GetAudioController().PlaySound("Click", false);
        DeselectCombo();
        if (!gameModel.allowMultipleBoostSelection)
        {
            gameModel.isComboSelected = false;
            gameModel.isExtraPatternSelected = false;
            gameModel.isBonusPatternSelected = false;
        }
        // The toggle comes after the clearing, so a tapped boost that was just cleared ends up
        // selected.
        gameModel.isWildBallSelected = !gameModel.isWildBallSelected;
		view.SetSelected(view.wildBallBtn, gameModel.isWildBallSelected, gameModel.allowMultipleBoostSelection);
		CheckCombo();
	}
	private void OnSelectExtraPattern()
	{
		commonGameObjectRefs.GetAudioController().PlaySound("Click", false);
	
		DeselectCombo();
        if(!gameModel.allowMultipleBoostSelection)
        {
            gameModel.isComboSelected = false;
            gameModel.isWildBallSelected = false;
            gameModel.isBonusPatternSelected = false;
        }
        gameModel.isExtraPatternSelected = !gameModel.isExtraPatternSelected;
        view.SetSelected(view.extraPatternBtn, gameModel.isExtraPatternSelected, gameModel.allowMultipleBoostSelection);
		CheckCombo();
	}
	private void OnSelectBonusPattern()
	{
		commonGameObjectRefs.GetAudioController().PlaySound("Click", false);
		
		DeselectCombo();
        if (!gameModel.allowMultipleBoostSelection)
        {
            gameModel.isComboSelected = false;
            gameModel.isWildBallSelected = false;
            gameModel.isExtraPatternSelected = false;
        }
        gameModel.isBonusPatternSelected = !gameModel.isBonusPatternSelected;
        view.SetSelected(view.bonusPatternBtn, gameModel.isBonusPatternSelected, gameModel.allowMultipleBoostSelection);
		CheckCombo();
	}
	/// <summary>
	/// The combo state drives all three single flags, so turning combo off also clears every single
	/// boost.
	/// </summary>
	private void OnSelectCombo()
	{
		commonGameObjectRefs.GetAudioController().PlaySound("Click", false);
		
		gameModel.isComboSelected = !gameModel.isComboSelected;
		gameModel.isWildBallSelected = gameModel.isComboSelected;
		gameModel.isExtraPatternSelected = gameModel.isComboSelected;
		gameModel.isBonusPatternSelected = gameModel.isComboSelected;
        view.SetSelected(view.comboBtn, gameModel.isComboSelected, false);
	}
	/// <summary>
	/// Acts only when combo is on: it clears combo and the three single flags and unmarks the combo
	/// button.
	/// </summary>
	private void DeselectCombo()
	{
		commonGameObjectRefs.GetAudioController().PlaySound("Click", false);
		if (gameModel.isComboSelected)
		{
			gameModel.isComboSelected = false;
			gameModel.isWildBallSelected = gameModel.isComboSelected;
			gameModel.isExtraPatternSelected = gameModel.isComboSelected;
			gameModel.isBonusPatternSelected = gameModel.isComboSelected;
            view.SetSelected(view.comboBtn, gameModel.isComboSelected, false);
        }
	}
}
}
