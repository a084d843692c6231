/*
 * Lets inspector events block or re-allow touch input by forwarding the call to the injected
 * screen manager.
 */
using Frame.ScreenManagement;
using UnityEngine;
using Zenject;

public class BlockTouchesProxy : MonoBehaviour
{
    private IScreenManager _screenManager;

    [Inject]
    private void Init(IScreenManager screenManager)
    {
        _screenManager = screenManager;
    }

    public void BlockTouches()
    {
        _screenManager.BlockTouches();
    }

    public void AllowTouches()
    {
        _screenManager.AllowTouches();
    }
}
