/*
 * Manual test harness that drives a TileAnimationController through Unity's immediate-mode GUI. A
 * text area on the right logs each completed animation. Buttons on the left move the animated
 * object in and out of a reel and send animation requests. Most tests make several Animate calls
 * within one frame, and one test waits for a completion before it sends the next request.
 */
using Raltero.Slots.Tiles;
using Raltero.Slots.Tiles.Animation;
using Raltero.Slots.Tiles.Factories;
using Raltero.Slots.Utils;
using System.Collections;
using UnityEngine;

public class TileSymbolAnimationManualTest : MonoBehaviour
{
    public GameObject pool;
    public GameObject reel;
    public Animator   animator;

    private TileAnimationController _tileAnimationController;
    private string console = "";
    private string oldState = "";
    private string newState = "";
    private string animationCompleted = "";
    private bool inPool;

    void Start()
    {
        // The controller gets null as its first argument and only the serialized animator; its
        // Completed event writes the finished animation's name to the console and stores it for
        // Test3.
        _tileAnimationController = new TileAnimationController(null, animator);
        _tileAnimationController.Completed += (t, o) => 
        {
            console += "Animation completed: " + o + "\n";
            animationCompleted = o;
        };
    }
    void OnGUI()
    {
        // The console fills the right 60% of the screen, above a 30-pixel strip used by the CLEAN
        // button.
        Rect rect = new Rect(Screen.width * 0.4f, 0, Screen.width * 0.6f, Screen.height-30);
        GUI.TextArea(rect, console);
        rect = new Rect(Screen.width * 0.4f, Screen.height - 30, Screen.width * 0.6f, 30);
        if (GUI.Button(rect, "CLEAN")) 
        {
            console = "";
        }
        // Buttons are 200 by 30 pixels, starting at the top-left corner and moving 35 pixels down
        // for each one.
        rect = new Rect(5, 5, 200, 30);
        if (GUI.Button(rect, inPool? "GET FROM POOL" : "SEND TO POOL"))
        {
            // Getting from the pool moves the animator's object under the reel and enables the
            // controller; sending it to the pool clears the parent, then resets and disables the
            // controller.
            if (inPool)
            {
                animator.gameObject.transform.parent = reel.transform;
                _tileAnimationController.Enable();
            }
            else
            {
                animator.gameObject.transform.parent = null;
                _tileAnimationController.Reset();
                _tileAnimationController.Disable();
            }
            inPool = !inPool;
        }
        rect.y += 35;
        if (GUI.Button(rect, "STOP"))
        {
           _tileAnimationController.Animate(TileAnimation.STOP.GetEnumDescription());
        }
        rect.y += 35;
        if (GUI.Button(rect, "FAKE TRIGGER"))
        {
            // Passes a raw string rather than a TileAnimation description as the animation name.
            _tileAnimationController.Animate("FAKE");
        }
        rect.y += 35;
        if (GUI.Button(rect, "ATTENTION - STOP 1F"))
        {
            // Test1, Test2 and Test4 make all their calls before their single yield, so their
            // requests arrive within the same frame.
            StartCoroutine(Test1());
        }
        rect.y += 35;
        if (GUI.Button(rect, "STOP - ATTENTION 1F"))
        {
            StartCoroutine(Test2());
        }
        rect.y += 35;
        if (GUI.Button(rect, "ATTENTIO - WAIT TO COMPLETE - POTENTIAL"))
        {
            StartCoroutine(Test3());
        }
        rect.y += 35;
        if (GUI.Button(rect, "ATTENTION - FAKE - STOP - POTENTIAL 1F"))
        {
            StartCoroutine(Test4());
        }
        rect.y += 35;
    }

    IEnumerator Test1()
    {
        console += "TEST: ATTENTION - STOP 1f\n";
        _tileAnimationController.Animate(TileAnimation.ATTENTION.GetEnumDescription());
        _tileAnimationController.Animate(TileAnimation.STOP.GetEnumDescription());
        yield return null;
    }

    IEnumerator Test2()
    {
        console += "TEST: STOP - ATTENTION 1f\n";
        _tileAnimationController.Animate(TileAnimation.STOP.GetEnumDescription());
        _tileAnimationController.Animate(TileAnimation.ATTENTION.GetEnumDescription());
        yield return null;
    }

    IEnumerator Test3()
    {
        console += "TEST: ATTENTION - WAIT TO COMPLETE - POTENTIAL\n";
        _tileAnimationController.Animate(TileAnimation.ATTENTION.GetEnumDescription());
        // Checks once per frame until Completed reports the attention animation's name, then
        // requests the potential-win animation.
        while(animationCompleted != TileAnimation.ATTENTION.GetEnumDescription())
        {
            yield return null;
        }
        _tileAnimationController.Animate(TileAnimation.POTENTIAL_WIN.GetEnumDescription());
        yield return null;
    }

    IEnumerator Test4()
    {
        console += "TEST: ATTENTION - FAKE - STOP - POTENTIAL 1F\n";
        // Four requests in one frame: attention, the raw "FAKE" name, stop, then potential win.
        _tileAnimationController.Animate(TileAnimation.ATTENTION.GetEnumDescription());
        _tileAnimationController.Animate("FAKE");
        _tileAnimationController.Animate(TileAnimation.STOP.GetEnumDescription());
        _tileAnimationController.Animate(TileAnimation.POTENTIAL_WIN.GetEnumDescription());
        yield return null;
    }
}
