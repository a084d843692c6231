/*
 * Shows the game-start banner, in which three word sprites scale in one after another over a
 * fading burst sprite with star particles, hold for a second, then shrink away in a staggered
 * sequence. When the sequence ends, it announces completion through BingoEventManager and then
 * deactivates. StartAnimation restores the words' recorded local positions and scales, then starts
 * AnimateMessage, which runs AnimateBurst unawaited alongside the word steps. Start records those
 * transforms and hides everything, so a run must come after Start has executed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BingoGameStartAnimation : MonoBehaviour
{
    public GameObject lets, play, bingo, burst;
    public GameObject starsPrefab;  // prefab for star particles
    
    private Vector3[] originalPositions = new Vector3[3];
    private Vector3[] originalScales = new Vector3[3];

    private Vector3 originalBingoScale;

    private void Start()
    {
        // Start runs on the first activation; the object turns itself off straight away, but the
        // rest of this method still runs in the same call.
        gameObject.SetActive(false);
        StoreOriginalTransforms();
        DisableRendering();
    }

    public void StartAnimation()
    {
        gameObject.SetActive(true);
        // Restoring here undoes the zero scale and origin position that the previous run's out
        // tweens left behind, and ScaleFrom needs those stored values as its targets.
        RestoreOriginalTransforms();
        StartCoroutine("AnimateMessage");
    }

    private IEnumerator AnimateMessage()
    {
        gameObject.SetActive(true);

        yield return new WaitForSeconds(0);

        StartCoroutine("AnimateBurst");

        yield return StartCoroutine("AnimateWordsIn");

        // This is the hold time with all three words showing; the words-in step before it takes
        // about 0.15 + 0.15 + 0.75 = 1.05 s.
        yield return new WaitForSeconds(1f);

        yield return StartCoroutine("AnimateWordsOut");

        // The event is raised after the words have shrunk away and before the object is
        // deactivated, so listeners receive it while this component is still active.
        SceneSingleton<BingoEventManager>.Instance.TriggerEvent(new BingoGameStartAnimationFinishedEvent());

        gameObject.SetActive(false);
    }

    private IEnumerator AnimateWordsIn()
    {
        yield return new WaitForSeconds(0);
        
        float fadeInTime = 0.75f;

        Hashtable fadeInArgs = new Hashtable();
        fadeInArgs.Add("scale", Vector3.zero);
        fadeInArgs.Add("time", fadeInTime);
        fadeInArgs.Add("easetype", iTween.EaseType.easeOutBack);

        lets.GetComponent<UISprite>().enabled = true;
        iTween.ScaleFrom(lets, fadeInArgs);

        yield return new WaitForSeconds(0.15f);

        play.GetComponent<UISprite>().enabled = true;
        iTween.ScaleFrom(play, fadeInArgs);

        yield return new WaitForSeconds(0.15f);

        bingo.GetComponent<UISprite>().enabled = true;
        iTween.ScaleFrom(bingo, fadeInArgs);

        yield return new WaitForSeconds(fadeInTime);
    }

    private IEnumerator AnimateWordsOut()
    {
        yield return new WaitForSeconds(0);

        float fadeOutTime = 0.5f;
        // Words leave 0.25 s apart, and the final wait of twice fadeOutTime (1 s) outlasts the
        // last word's 0.5 s tween before rendering is switched off.
        float delayBetweenWords = 0.25f;

        Hashtable fadeOutArgs = new Hashtable();
        fadeOutArgs.Add("scale", Vector3.zero);
        fadeOutArgs.Add("time", fadeOutTime);
        fadeOutArgs.Add("easetype", iTween.EaseType.easeInBack);
        
        Hashtable moveOutArgs = new Hashtable();
        moveOutArgs.Add("time", fadeOutTime);
        moveOutArgs.Add("easetype", iTween.EaseType.easeInBack);
        moveOutArgs.Add("islocal", true);
        moveOutArgs.Add("position", Vector3.zero);

        iTween.ScaleTo(lets, fadeOutArgs);
        iTween.MoveTo(lets, moveOutArgs);

        yield return new WaitForSeconds(delayBetweenWords);

        iTween.ScaleTo(play, fadeOutArgs);
        iTween.MoveTo(play, moveOutArgs);

        yield return new WaitForSeconds(delayBetweenWords);

        iTween.ScaleTo(bingo, fadeOutArgs);
        iTween.MoveTo(bingo, moveOutArgs);

        yield return new WaitForSeconds(fadeOutTime * 2f);

        DisableRendering();
    }

    private IEnumerator AnimateBurst()
    {
        UISprite burstSprite = burst.GetComponent<UISprite>();
        float originalAlpha = burstSprite.alpha;
        // At 1 per second, each fade lasts roughly a second, so with the 0.1 s start delay and 0.4
        // s hold the burst ends about 2.5 s in, ahead of the roughly 3.5 s word sequence.
        float alphaFadeSpeed = 1f;
        burstSprite.alpha = 0f;

        burst.GetComponent<UISprite>().enabled = true;

        yield return new WaitForSeconds(0.1f);

        ParticleSystem starParticles = Instantiate(starsPrefab).GetComponent<ParticleSystem>();
        starParticles.gameObject.name = "game start stars";
        starParticles.transform.position = burst.transform.position;
        starParticles.Play();

        float alpha = 0;
        while (alpha < 1)
        {
            burstSprite.alpha = alpha;
            // Each iteration adds one frame's deltaTime, while the wait may last a frame or more,
            // so the real fade time is at least about 1/alphaFadeSpeed.
            yield return new WaitForSeconds(Time.deltaTime);
            alpha += alphaFadeSpeed * Time.deltaTime;
        }

        yield return new WaitForSeconds(0.4f);

        alpha = 1;
        while (alpha > 0)
        {
            burstSprite.alpha = alpha;
            yield return new WaitForSeconds(Time.deltaTime);
            alpha -= alphaFadeSpeed * Time.deltaTime;
        }

        // Rendering is turned off before the alpha is put back, so the sprite does not reappear at
        // its configured alpha.
        burst.GetComponent<UISprite>().enabled = false;

        burstSprite.alpha = originalAlpha;

        Destroy(starParticles.gameObject);
    }

    private void EnableRendering()
    {
        lets.GetComponent<UISprite>().enabled = true;
        play.GetComponent<UISprite>().enabled = true;
        bingo.GetComponent<UISprite>().enabled = true;
        burst.GetComponent<UISprite>().enabled = true;
    }

    private void DisableRendering()
    {
        lets.GetComponent<UISprite>().enabled = false;
        play.GetComponent<UISprite>().enabled = false;
        bingo.GetComponent<UISprite>().enabled = false;
        burst.GetComponent<UISprite>().enabled = false;
    }
    
    private void StoreOriginalTransforms()
    {
        originalPositions[0] = lets.transform.localPosition;
        originalPositions[1] = play.transform.localPosition;
        originalPositions[2] = bingo.transform.localPosition;

        originalScales[0] = lets.transform.localScale;
        originalScales[1] = play.transform.localScale;
        originalScales[2] = bingo.transform.localScale;
        originalBingoScale = bingo.transform.localScale;
    }

    private void RestoreOriginalTransforms()
    {
        lets.transform.localPosition = originalPositions[0];
        play.transform.localPosition = originalPositions[1];
        bingo.transform.localPosition = originalPositions[2];

        lets.transform.localScale = originalScales[0];
        play.transform.localScale = originalScales[1];
        bingo.transform.localScale = originalScales[2];
        bingo.transform.localScale = originalBingoScale;
    }


}
