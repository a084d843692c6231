/*
 * Base for full-screen states that react to bingo events. Start registers the start, results and
 * setup events with the scene's BingoEventManager and then hides the object, so each screen stays
 * inactive until a subclass's HandleEvent activates it. CleanupListeners removes the same three
 * registrations, but only while the manager still exists.
 */
using UnityEngine;

public class BingoScreenState : MonoBehaviour, IBingoEventListener
{
    virtual public void Awake()
    {
    }

    virtual public void Start()
    {
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameStartEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameResultsEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGameSetupEvent");
        gameObject.SetActive(false);
    }

    virtual public void ActivateScreen()
    {
    }

    virtual public void DeactivateScreen()
    {
    }

    virtual public void OnDestroy()
    {
    }

    #region IBingoEventListener implementation

    virtual public bool HandleEvent(IBingoEvent evt)
    {
        return false;
    }

    virtual public bool CleanupListeners()
    {
        if (SceneSingleton<BingoEventManager>.Exists)
        {
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameStartEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameResultsEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGameSetupEvent");
        }
        return true;
    }
    #endregion
}
