/*
 * The wild special ball. Picking it shows a splash, pauses play for a minigame, and opens the wild
 * number selection three seconds later. It also makes the daub effect object for a daubed card
 * number and plays its announcement with 0f as the second audio argument.
 */
using UnityEngine;

public class BingoWildBallType : BingoSpecialBallType {

	public GameObject daubEffect;
    
    public override void BallPicked() {
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoSplashEvent("WildBall"));
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPauseEvent(BINGO_PAUSE_STATE.MINIGAME, true));
        // `Invoke` by name means StartSelection must keep this exact method name.
        BingoCardManager.Instance.wildBallSelection.Invoke("StartSelection", 3.0f);
    }

    public override GameObject CreateDaub(BingoCardNumber num) {
        // The effect starts at the card number's world position and rotation, then moves under the
        // number's parent.
        GameObject daub = (GameObject)Object.Instantiate(daubEffect, num.transform.position, num.transform.rotation);
        daub.transform.parent = num.transform.parent;
        daub.transform.localScale = Vector3.one;
        // `Vector3.back` is (0, 0, -1), so the daub sits 80 local units lower on z than the
        // number.
        daub.transform.localPosition += Vector3.back * 80;
        return daub;
    }

    public override void PlayAnnouncement() {
        if(audio != "") {
            SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent(audio, 0f));
        }
    }

}
