/*
 * A UI button that turns a click into a bingo event, chosen by name in the inspector. It acts on
 * release only, and not in a minigame unless `activeInMinigame` is set, nor while the help panel
 * is open if `notWhileHelpActive` is set. The `eventType` string names a class whose instance is
 * built by reflection. It gets no constructor argument or one argument, from `paramType` and
 * `param`. The event goes to the scene event manager, and then an optional sound event follows.
 */
using UnityEngine;
using System;

public class BingoEventButton : UIButton {
    public string eventType;
    public enum ParamType {None, Int, Bool, GameObject};
    public ParamType paramType;
    public string param;
    public string soundClip;
    public bool disableOnClick;
    public bool activeInMinigame;
    public bool notWhileHelpActive = true;

    public override void OnPress(bool isPressed) {
        if(BingoGameControl.Instance.IsMinigame && !activeInMinigame) {
            return;
        }
        if(isPressed) {
            return; // Do OnRelease only
        }
        if(BingoGameControl.Instance.helpPanel.activeInHierarchy && notWhileHelpActive) {
            return; // Don't allow these buttons to be pressed while the help screen is active
        }
        object p=null;
        if(paramType == ParamType.Int) {
            // `int.Parse` and `bool.Parse` throw when `param` does not match the chosen type, e.g.
            // "yes" for Bool.
            p = int.Parse(param);
        }
        if(paramType == ParamType.Bool) {
            p = bool.Parse(param);
        }
        if(paramType == ParamType.GameObject) {
            // For GameObject, `param` is ignored and the button's own object is passed.
            p = gameObject;
        }

        IBingoEvent evt;
        if(paramType == ParamType.None) {
            // `Type.GetType` with a plain name searches only the calling assembly and the core
            // library; the type needs a public parameterless constructor here, or a one-argument
            // constructor below.
            evt = Activator.CreateInstance(Type.GetType(eventType)) as IBingoEvent;
        }
        else {
            evt = Activator.CreateInstance(Type.GetType(eventType), new object[] { p }) as IBingoEvent;
        }
        if(disableOnClick) {
            // The collider stays off; nothing here turns it back on.
            GetComponent<Collider>().enabled = false; // Disable the button's collider to prevent spam-clicking
        }
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(evt);
        if(soundClip != "") {
            SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoPlayAudioEvent(soundClip));
        }
    }
}
