/*
 * Shows the ball currently being called: a letter label, a number label and one active sprite
 * picked from a set of alternative ball sprites. Awake pairs the inspector arrays `ballTypes` and
 * `ballSprites` into a lookup and starts on the "B" sprite. SetCurrentBallDisplay then turns each
 * picked BingoBall into a sprite key. TweenToColor and KillColorTween keep one colour tween in
 * `_tweenColor`. ShrinkOut ends the ball's life by scaling it away, announcing its number as
 * expired, and destroying the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class BingoBallDisplay : MonoBehaviour {

	public UILabel numberLabel;
    public UILabel letterLabel;

    /// <summary>
    /// Parallel to `ballSprites`: entry i names the sprite at index i, so both arrays must have the
    /// same order and length.
    /// </summary>
    public string[] ballTypes;
    public GameObject[] ballSprites;
    private Dictionary<string, GameObject> _sprites;
    private TweenColor _tweenColor;
    private int number;

    public bool hasColorTween {
        get { return _tweenColor != null; }
    }
    public int Number {
        get { return number; }
    }

    void Awake () {
        _sprites = ListExtensions.CreateDictionary(ballTypes, ballSprites);
        ChangeBallSprite("B");
    }

    void ChangeBallSprite (string name)
    {
        // Hides every sprite before showing the requested one; a key missing from `_sprites` makes
        // the dictionary indexer throw.
        for(int i = 0; i < ballSprites.Length; i++) {
            ballSprites[i].SetActive(false);
        }
        _sprites[name].SetActive(true);
    }

    public void TweenToColor (Color color, float duration, UITweener.Style style)
    {
        // Only the first active sprite gets the tween; if none is active, nothing starts and any
        // earlier `_tweenColor` is kept.
        foreach(GameObject go in ballSprites) {
            if(go.activeInHierarchy) {
                _tweenColor = TweenColor.Begin(go, duration, color);
                _tweenColor.style = style;
                return;
            }
        }
    }

    public void KillColorTween ()
    {
        if(_tweenColor) {
            // Resets the sprite tint to white before removing the tween, so the ball does not stay
            // in a half-faded colour.
            _tweenColor.color = Color.white;
            Destroy(_tweenColor);
            _tweenColor = null;
        }
    }

    public void ClearBallDisplay() {
        letterLabel.text = "";
        numberLabel.text = "";
    }

    public void SetCurrentBallDisplay(BingoBall ballPicked){

        string letter = ballPicked.Letter.ToString();
		letterLabel.text = letter;
        number = ballPicked.Number;
        numberLabel.text = number.ToString();

        string type;
        if(ballPicked.IsSpecial) {
            type = ballPicked.SpecialType;
            // Numberless special balls blank both labels just after they were filled.
            if(BingoSpecialBallType.GetType(type).numberless) {
                ClearBallDisplay();
            }
            if(BingoSpecialBallType.GetType(type).matchColor) {
                // A colour-matched special type gets the letter appended, e.g. type "T" on letter
                // "G" looks up the sprite key "T_G".
                type += "_" + letter;
            }
        }
        else {
            type = letter;
        }

        // A purchased ball shows the "Purchased" sprite ahead of any special or letter sprite, but
        // only when that key is configured.
        if(ballPicked.Purchased && _sprites.ContainsKey("Purchased")) {
            ChangeBallSprite("Purchased");
        }
        else {
            ChangeBallSprite(type);
        }
    }

    public virtual void ShrinkOut(float time) {
        iTween.ScaleTo(gameObject, Vector3.zero, time);
        // KillSelf runs once the scale tween has had `time` seconds to finish.
        Invoke("KillSelf", time);
    }

    protected void KillSelf() {
        // Listeners learn which number left the display through the stored `number`, captured in
        // SetCurrentBallDisplay.
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoNumberExpiredEvent(number));
        Destroy(gameObject);
    }

}
