/*
 * Moves the object by moveVector over moveTime with an iTween ease-in-out, while fading fadeSprite
 * in, holding it, and then fading it out.
 */
using System.Collections;
using UnityEngine;

public class BingoMoveWithFade : MonoBehaviour {
  float fadeSpeed = 1.5f;

  public Vector3 moveVector;
  public float moveTime;

  public UIWidget fadeSprite;

  // Use this for initialization
  void Start() {
    Hashtable hash = new Hashtable();
    hash.Add("amount", moveVector);
    hash.Add("time", moveTime);
    hash.Add("easetype", iTween.EaseType.easeInOutQuad);

    iTween.MoveBy(gameObject, hash);
    StartCoroutine("HandleFade");
  }

  IEnumerator HandleFade() {
    fadeSprite.alpha = 0;

    float fadeValue = 0;

    // With fadeSpeed 1.5, each fade lasts about 1 / 1.5 ≈ 0.67 s. With a moveTime of 2, the sprite
    // fades in for 0.67 s, holds for 1 s, then fades out for 0.67 s.
    while (fadeValue < 1) {
      fadeValue += fadeSpeed * Time.deltaTime;
      fadeSprite.alpha = Mathf.Lerp(0f, 1f, fadeValue);
      yield return new WaitForEndOfFrame();
    }

    // pin it at 1
    fadeSprite.alpha = 1;

    yield return new WaitForSeconds(moveTime / 2f);

    fadeValue = 0;

    while (fadeValue < 1) {
      fadeValue += fadeSpeed * Time.deltaTime;
      fadeSprite.alpha = Mathf.Lerp(1f, 0f, fadeValue);
      yield return new WaitForEndOfFrame();
    }

    // pin it at 0
    fadeSprite.alpha = 0;
  }
}
