/*
 * Counts bonus balls earned during a game and shows the count on a label. Three events drive it,
 * all through the scene event manager. Each BingoGotBonusEvent adds one ball, asks the ball basket
 * to queue an extra ball, and spawns an optional floating sprite. Each BingoCallBonusBallEvent
 * lowers the count one frame-length later. BingoBoardResetEvent sets the count back to zero.
 * Listeners are registered in Awake and detached on destroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BingoBonusBallTracker  : MonoBehaviour, IBingoEventListener {
    public UILabel numberDisplay;
    public GameObject floatSprite;
    
    private int bonusBalls;
    
    public int BonusBalls {
        get { return bonusBalls; }
    }
	
	// Use this for initialization
	void Awake () {
        // Registered in Awake, not OnEnable, so the tracker stays subscribed while inactive;
        // HandleEvent filters that case instead.
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoGotBonusEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoBoardResetEvent");
        SceneSingleton<BingoEventManager>.Instance.AddListener(this, "BingoCallBonusBallEvent");
	}
	
    private void AddBonusBall(){
        bonusBalls++;
        numberDisplay.text = ""+bonusBalls;

        // BingoQueueAdditionalBall moves one reserve ball into the basket's draw list and raises
        // its count of bonus balls to call.
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoQueueAdditionalBall());
        if(floatSprite == null) {
            return;
        }
        GameObject animSprite = Instantiate(floatSprite);
        // Setting `transform.parent` keeps the world transform, which changes localScale, so the
        // prefab's local scale is saved and restored.
        Vector3 originalScale = animSprite.transform.localScale;
        animSprite.transform.parent = transform.parent;
        animSprite.transform.localScale = originalScale;
        // Places the float sprite 50 units above the tracker and 2 units nearer on z, in the
        // shared parent's space.
        animSprite.transform.localPosition = transform.localPosition + new Vector3(0,50,-2);

    }
	
    private void ConsumeBonusBall(){
        StartCoroutine("AnimateBonusBallOut");
    }
    
    private IEnumerator AnimateBonusBallOut()
    {
        // Waits about one frame's duration before lowering the count.
        yield return new WaitForSeconds(Time.deltaTime);
        bonusBalls --;
        numberDisplay.text = bonusBalls.ToString();
        
    }
	
	
	void ClearBonusBalls(){
		for(int i = 0; i < 3; i++ ) {
			numberDisplay.text = "0";
		}
		bonusBalls = 0;
    }
    
    void OnDestroy ()
    {
        CleanupListeners();
    }

    #region IBingoEventListener implementation
    public bool HandleEvent(IBingoEvent evt)
    {
        // Events that arrive while the tracker is inactive are dropped, so bonus counts are not
        // tracked then.
        if(!gameObject.activeInHierarchy) {
            return false;
        }
        if (evt.GetType () == typeof (BingoGotBonusEvent)) {
            AddBonusBall();
        }
        if (evt.GetType () == typeof (BingoCallBonusBallEvent)){
            ConsumeBonusBall();
        }
        if (evt.GetType () == typeof (BingoBoardResetEvent)){
            ClearBonusBalls();
        }
        // Always false, for every event type.
        return false;
    }

    public bool CleanupListeners()
    {
        if (SceneSingleton<BingoEventManager>.Exists)
        {
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoGotBonusEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoBoardResetEvent");
            SceneSingleton<BingoEventManager>.Instance.DetachListener(this, "BingoCallBonusBallEvent");
        }
        return true;
	}
    #endregion

}
