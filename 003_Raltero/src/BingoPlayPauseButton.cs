/*
 * Runs the in-game pause button and its overlay. The button is enabled by a game start or continue
 * and disabled by the finish or results event. Pressing it outside a minigame shows the overlay
 * and sends a PLAYER pause event; a board reset hides the overlay. It can also move itself under
 * another panel on first use. The move keeps the button where it was on screen by tracking its
 * original parent's position.
 */
using System.Collections;
using UnityEngine;

public class BingoPlayPauseButton : UIButton, IBingoEventListener
{
    public UISlicedSprite buttonImage;

    /// <summary>
    /// Panel the button is moved under; the move waits until this is assigned.
    /// </summary>
    public GameObject migrateToPanel;
    public GameObject pauseOverlay;

    /// <summary>
    /// Original parent and local position, stored in Awake; the move uses them to find the world
    /// position it must keep.
    /// </summary>
    private Transform buttonParent;
    private Vector3 buttonLocalPosition;

    private bool firstTime = true;

    /// <summary>
    /// Stores the position before anything can move the button, and starts disabled until a game
    /// starts.
    /// </summary>
    void Awake()
    {
        AttachListeners();

        pauseOverlay.SetActive(false);

        StoreButtonMigrationInfo();

        isEnabled = false;
    }

    void AttachListeners()
    {
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoBoardResetEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameStartEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameResultsEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameFinishedEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoContinueGameEvent");
    }

    /// <summary>
    /// Ignored during a minigame. The button is not disabled here, so the overlay is what covers it
    /// while paused.
    /// </summary>
    public void PauseButtonPressed()
    {
        if (BingoGameControl.Instance.IsMinigame)
        {
            return;
        }

        pauseOverlay.SetActive(true);

        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPauseEvent(BINGO_PAUSE_STATE.PLAYER, true));
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent("Click"));
    }

    public void ActivateButton()
    {
        isEnabled = true;
    }

    /// <summary>
    /// The first call starts the move; later calls do nothing.
    /// </summary>
    void MigrateIfNecessary()
    {
        if (firstTime)
        {
            StartCoroutine("MigrateButton");
        }
    }

    void StoreButtonMigrationInfo()
    {
        buttonParent = transform.parent;
        buttonLocalPosition = transform.localPosition;
    }

    /// <summary>
    /// Clears the flag first so a second call cannot start another move. It waits a frame at a time
    /// for the panel, then for about two seconds reparents the button each frame. The stored
    /// position is converted from the old parent's space to world space and then into the panel's
    /// space, so the button follows any movement of the old parent. The final z is flattened to 0.
    /// </summary>
    IEnumerator MigrateButton()
    {
        firstTime = false;
        while (migrateToPanel == null)
        {
            yield return new WaitForSeconds(0.0f);
        }
        for (float tf = 0.0f; tf < 2.0f; tf += Time.deltaTime)
        {
            transform.parent = migrateToPanel.transform;
            Vector3 worldPosition = buttonParent.TransformPoint(buttonLocalPosition);
            transform.localPosition = migrateToPanel.transform.InverseTransformPoint(worldPosition);

            yield return new WaitForSeconds(0.0f);

        }
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0.0f);
    }

    void DeactivateButton()
    {
        isEnabled = false;
    }

    void ContinueGame()
    {
        ActivateButton();
    }

    void OnDestroy()
    {

    }

    /// <summary>
    /// Else-if chain: each event runs exactly one branch; the result is always false.
    /// </summary>
    public bool HandleEvent(IBingoEvent evt)
    {
        if (evt.GetType() == typeof(BingoBoardResetEvent))
        {
            pauseOverlay.SetActive(false);
        }
        else if (evt.GetType() == typeof(BingoGameStartEvent))
        {
            ActivateButton();
        }
        else if (evt.GetType() == typeof(BingoContinueGameEvent))
        {
            ActivateButton();
            ContinueGame();
        }
        else if (evt.GetType() == typeof(BingoGameFinishedEvent))
        {
            DeactivateButton();
        }
        else if (evt.GetType() == typeof(BingoGameResultsEvent))
        {
            DeactivateButton();
        }
        return false;
    }

    /// <summary>
    /// Detaches from all five events if the manager still exists.
    /// </summary>
    public bool CleanupListeners()
    {
        if (SceneSingleton<BingoEventManager>.Exists)
        {
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameStartEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameResultsEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoBoardResetEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameFinishedEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoContinueGameEvent");
        }
        return true;
    }
}
