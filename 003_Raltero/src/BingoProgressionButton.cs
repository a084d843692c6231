/*
 * Drives a button whose visibility follows the bingo game's phase. Awake subscribes it to the
 * reset, start, setup and results events on the scene's event manager and to three callbacks of
 * the injected state model. The button shows itself only on the event that matches screenLocation.
 * Showing and hiding move the object along z, to 0 or to -10000, so the object stays active the
 * whole time. Closing the progression view puts the bingo panels back at the origin and queues an
 * unpause unless the card manager is in wild mode. Awake reads _bingoStateModel, so Init must
 * already have run by then.
 */
using UnityEngine;
using Zenject;

public class BingoProgressionButton : MonoBehaviour, IBingoEventListener
{
	/// <summary>
	/// The game phase this instance belongs to. HandleEvent shows the button on the event for that
	/// phase and hides it on the others.
	/// </summary>
	public enum SCREEN_LOCATION
	{
		SETUP,
		PLAY,
		RESULTS
	}

	public GameObject progressionFtue;

	public GameObject progressionBackground;

	public UILabel puzzleCountLabel;

	public UILabel bannerLabel;

	public UILabel tlcIntroLabel;

	public GameObject puzzlePip;

	public UITexture previewTexture;

	public UITexture buttonTexture;

	public Transform[] bingoPanelTransforms;

	/// <summary>
	/// Defaults to PLAY when the value is not set on the object.
	/// </summary>
	public SCREEN_LOCATION screenLocation = SCREEN_LOCATION.PLAY;

	private global::Games.CalneVel.IBingoStateModel _bingoStateModel;

	[Inject]
	public void Init(global::Games.CalneVel.IBingoStateModel bingoStateModel)
	{
		_bingoStateModel = bingoStateModel;
	}

	private void Awake() {
        AddListeners();
    }

    private void AddListeners() {
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameResetEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameStartEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameSetupEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameResultsEvent");
        // These three subscriptions dereference the model, so a null model makes Awake throw
        // partway through registration.
        _bingoStateModel.ModelReady += Event_ModelReady;
        _bingoStateModel.CloseProgressionRequested += Event_CloseProgression;
        _bingoStateModel.UpdatePipLabelRequested += Event_UpdatePipLabel;
    }

    private void Event_ModelReady()
    {
        ShowButton();
    }

    private void Event_CloseProgression()
    {
        // The collider is turned back on before the panels are restored, so the button can take
        // presses again once the view closes.
        GetComponent<Collider>().enabled = true;
        CloseProgression();
    }

    private void Event_UpdatePipLabel(string label)
    {
        UpdatePipLabel(label);
    }

    private void ShowButton()
	{
		TogglePanel(base.gameObject, true);
		GetComponent<Collider>().enabled = true;
        // The Animation component is optional here. Without it the button appears at z 0 with no
        // PopIn animation.
        if ((bool)GetComponent<Animation>())
        {
            GetComponent<Animation>().Play("PopIn");
        }
	}

	private void HideButton()
	{
		TogglePanel(base.gameObject, false);
	}

    private void UpdatePipLabel(string num)
    {
        // The text "0" hides the pip. Any other string is shown as it is, so "3" turns the pip on
        // with the label 3.
        if (num == "0")
        {
            puzzlePip.SetActive(false);
            return;
        }
        puzzlePip.SetActive(true);
        puzzleCountLabel.text = num;
        // The bounce plays only while the button sits at z 0, which is where TogglePanel puts it
        // when shown. A button parked at -10000 changes its label without animating.
        if (base.transform.localPosition.z == 0f)
        {
            GetComponent<Animation>().CrossFade("BounceSingle", 0.01f);
        }
    }

    private void ShowProgression()
    {
        CloseProgressionFtue();
        Transform[] array = bingoPanelTransforms;
        foreach (Transform transform in array)
        {
            // Uses the same -10000 z as TogglePanel's hidden state to move every bingo panel out
            // of view while the progression background is up.
            transform.localPosition = new Vector3(0f, 0f, -10000f);
        }
        progressionBackground.SetActive(true);
        SceneSingleton<BingoEventManager>.Instance.QueueEvent(new BingoPauseEvent(BINGO_PAUSE_STATE.MINIGAME, true));
    }

    private void CloseProgression()
    {
        Transform[] array = bingoPanelTransforms;
        foreach (Transform transform in array)
        {
            transform.localPosition = Vector3.zero;
        }
        progressionBackground.SetActive(false);
        // In wild mode no unpause is queued, so the minigame pause state is left as it was.
        if (!BingoCardManager.Instance.WildMode)
        {
            SceneSingleton<BingoEventManager>.Instance.QueueEvent(new BingoPauseEvent(BINGO_PAUSE_STATE.MINIGAME, false));
        }
    }

    private void CloseProgressionFtue()
	{
		if ((bool)progressionFtue)
		{
			progressionFtue.SetActive(false);
		}
	}

	private void ShowProgressionFtue()
	{
	}

	private void TogglePanel(GameObject obj, bool toggle)
	{
		// A null target makes the call do nothing.
		if (obj == null)
		{
			return;
		}
		if (toggle)
		{
			// Only z changes; x and y keep their layout values, so showing again returns the
			// object exactly to where it was.
			obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, 0f);
		}
		else
		{
			obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, -10000f);
		}
	}

	private void OnDestroy()
	{
	}

	/// <summary>
	/// Each type check is separate, and the method always returns false. For example, a SETUP
	/// instance hides on BingoGameStartEvent and shows on BingoGameSetupEvent. On
	/// BingoGameResetEvent only PLAY and RESULTS instances hide; a SETUP instance is left
	/// unchanged.
	/// </summary>
	public bool HandleEvent(IBingoEvent evt)
	{
		if (evt.GetType() == typeof(BingoGameResetEvent))
		{
			if (screenLocation == SCREEN_LOCATION.PLAY || screenLocation == SCREEN_LOCATION.RESULTS)
			{
				HideButton();
			}
		}
		if (evt.GetType() == typeof(BingoGameStartEvent))
		{
			if (screenLocation == SCREEN_LOCATION.PLAY)
			{
				ShowButton();
			}
			else if (screenLocation == SCREEN_LOCATION.SETUP || screenLocation == SCREEN_LOCATION.RESULTS)
			{
				HideButton();
			}
		}
		if (evt.GetType() == typeof(BingoGameSetupEvent))
		{
			if (screenLocation == SCREEN_LOCATION.SETUP)
			{
				ShowButton();
			}
			else if (screenLocation == SCREEN_LOCATION.PLAY || screenLocation == SCREEN_LOCATION.RESULTS)
			{
				HideButton();
			}
		}
		if (evt.GetType() == typeof(BingoGameResultsEvent))
		{
			if (screenLocation == SCREEN_LOCATION.RESULTS)
			{
				ShowButton();
			}
			else if (screenLocation == SCREEN_LOCATION.PLAY || screenLocation == SCREEN_LOCATION.SETUP)
			{
				HideButton();
			}
		}
		return false;
	}

	public bool CleanupListeners()
	{
		if (SceneSingleton<BingoEventManager>.Exists)
		{
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameResetEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameStartEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameSetupEvent");
		}
		return true;
	}
}
