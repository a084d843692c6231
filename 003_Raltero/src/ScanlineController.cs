/*
 * On the PokerInit event, destroys the high scanline object and leaves the low one; the handler is
 * registered in Awake and removed in OnDestroy.
 */
using UnityEngine;

public class ScanlineController : MonoBehaviour {

    [SerializeField]
	private GameObject scanlineHi;
    [SerializeField]    
    private GameObject scanlineLow;

    void Awake()
    {
        EventManager.RegisterEvent("PokerInit", ScanlineInit);
    }

    void ScanlineInit(object[] param)
    {
        Destroy(scanlineHi);
    }

    void OnDestroy()
    {
        EventManager.RemoveEvent("PokerInit", ScanlineInit);
    }
}
