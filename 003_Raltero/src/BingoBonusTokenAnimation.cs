/*
 * Plays a short prize pop-up in which a number label and two word sprites scale in one after
 * another over a fading burst sprite and star particles, hold, then shrink toward their parent's
 * origin and hide. A caller passes a world position and an amount to StartAnimation, which places
 * the object and launches AnimateMessage. That coroutine runs AnimateBurst alongside the word-in,
 * pause and word-out steps, then deactivates the object. Start must record the words' local
 * positions and scales first, because each run ends by writing them back and the grow-in tween
 * relies on them.
 */
using UnityEngine;
using System.Collections;

public class BingoBonusTokenAnimation : MonoBehaviour
{
    public GameObject numberLabel, bonus, tokens, burst;
    public GameObject starsPrefab;	// prefab for star particles

    /// <summary>
    /// Index 0 is numberLabel, 1 is bonus and 2 is tokens; these are filled once in Start and
    /// written back after every fade-out.
    /// </summary>
    private Vector3[] originalPositions = new Vector3[3];
    private Vector3[] originalScales = new Vector3[3];
    /// <summary>
    /// AnimateBurst sets this so that OnDisable can find a particle instance that is still alive.
    /// </summary>
    private ParticleSystem activeStarParticles;

    private void Start()
    {
        StoreOriginalTransforms();
        DisableRendering();
    }

    /// <summary>
    /// Deactivating the object stops its coroutines, so AnimateBurst may never reach its own
    /// Destroy; this removes the spawned particles in that case.
    /// </summary>
    private void OnDisable()
    {
        if (activeStarParticles != null)
        {
            Destroy(activeStarParticles.gameObject);
            activeStarParticles = null;
        }
    }

    public void StartAnimation(Vector3 onPosition, int prizeAmount)
    {
        numberLabel.GetComponent<UILabel>().text = FormatNumber(prizeAmount);
        gameObject.SetActive(true);
        // Lifts the pop-up a quarter unit above the given world point; the next line then sets
        // local z to 0 so it sits on its parent's plane.
        transform.position = onPosition + (Vector3.up * 0.25f);
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0f);
        StartCoroutine("AnimateMessage");
    }

    private IEnumerator AnimateMessage()
    {
        gameObject.SetActive(true);
        EnableRendering();

        yield return new WaitForSeconds(0);

        // This coroutine is not awaited, so the burst fades in parallel with the words and
        // AnimateMessage waits only on the word coroutines.
        StartCoroutine("AnimateBurst");

        yield return StartCoroutine("AnimateWordsIn");

        yield return new WaitForSeconds(0.6f);

        yield return StartCoroutine("AnimateWordsOut");

        gameObject.SetActive(false);
    }

    private IEnumerator AnimateWordsIn()
    {
        yield return new WaitForSeconds(0);

        float fadeInTime = 0.5f;
        float delayBetweenWords = 0.15f;

        Hashtable fadeInArgs = new Hashtable();
        // ScaleFrom uses this as the start value and tweens back to the current local scale, so
        // each word grows from nothing to its stored size, with a slight overshoot from
        // easeOutBack.
        fadeInArgs.Add("scale", Vector3.zero);
        fadeInArgs.Add("time", fadeInTime);
        fadeInArgs.Add("easetype", iTween.EaseType.easeOutBack);

        numberLabel.GetComponent<UILabel>().enabled = true;
        iTween.ScaleFrom(numberLabel, fadeInArgs);

        // Words start 0.15 s apart, and the final wait of fadeInTime lets the last tween finish,
        // so this step takes about 0.15 + 0.15 + 0.5 = 0.8 s.
        yield return new WaitForSeconds(delayBetweenWords);

        bonus.GetComponent<UISprite>().enabled = true;
        iTween.ScaleFrom(bonus, fadeInArgs);

        yield return new WaitForSeconds(delayBetweenWords);

        tokens.GetComponent<UISprite>().enabled = true;
        iTween.ScaleFrom(tokens, fadeInArgs);

        yield return new WaitForSeconds(fadeInTime);
    }

    private IEnumerator AnimateWordsOut()
    {
        yield return new WaitForSeconds(0);

        float fadeOutTime = 0.45f;
        // With a zero delay, all three words shrink and slide out together.
        float delayBetweenWords = 0.0f;

        Hashtable fadeOutArgs = new Hashtable();
        fadeOutArgs.Add("scale", Vector3.zero);
        fadeOutArgs.Add("time", fadeOutTime);
        fadeOutArgs.Add("easetype", iTween.EaseType.easeInBack);
        
        Hashtable moveOutArgs = new Hashtable();
        moveOutArgs.Add("time", fadeOutTime);
        moveOutArgs.Add("easetype", iTween.EaseType.easeInBack);
        moveOutArgs.Add("islocal", true);
        // With islocal set, each word moves to its parent's origin while shrinking, so the words
        // converge on the centre.
        moveOutArgs.Add("position", Vector3.zero);

        iTween.ScaleTo(numberLabel, fadeOutArgs);
        iTween.MoveTo(numberLabel, moveOutArgs);

        yield return new WaitForSeconds(delayBetweenWords);

        iTween.ScaleTo(bonus, fadeOutArgs);
        iTween.MoveTo(bonus, moveOutArgs);

        yield return new WaitForSeconds(delayBetweenWords);

        iTween.ScaleTo(tokens, fadeOutArgs);
        iTween.MoveTo(tokens, moveOutArgs);

        yield return new WaitForSeconds(fadeOutTime);

        // Leftover tweens are stopped before the restore. Without the restore, the next ScaleFrom
        // would read a zero scale as its target and the words would stay invisible.
        StopAnimation();
        RestoreOriginalTransforms();
    }

    public void StopAnimation()
    {
        iTween.Stop(numberLabel);
        iTween.Stop(bonus);
        iTween.Stop(tokens);
        DisableRendering();
    }

    private IEnumerator AnimateBurst()
    {
        UISprite burstSprite = burst.GetComponent<UISprite>();
        float originalAlpha = burstSprite.alpha;
        // Both fades use this per-second rate, so each takes about 1/alphaFadeSpeed seconds or
        // more; for example, a GameSpeed of 60 gives 2 per second and roughly half a second per
        // fade.
        float alphaFadeSpeed = 120f / BingoGameControl.Instance.GameSpeed;
        burstSprite.alpha = 0f;

        burst.GetComponent<UISprite>().enabled = true;

        ParticleSystem starParticles = Instantiate(starsPrefab).GetComponent<ParticleSystem>();
        activeStarParticles = starParticles;
        starParticles.gameObject.name = "prize particles";
        starParticles.transform.position = burst.transform.position;
        starParticles.Play();

        yield return new WaitForSeconds(0.2f);

        float alpha = 0;
        // Alpha rises by one deltaTime step per iteration, and the loop exits without writing the
        // value that reaches 1; the fade-out below then restarts from exactly 1.
        while (alpha < 1)
        {
            burstSprite.alpha = alpha;
            yield return new WaitForSeconds(Time.deltaTime);
            alpha += alphaFadeSpeed * Time.deltaTime;
        }

        yield return new WaitForSeconds(1f);

        alpha = 1;
        while (alpha > 0)
        {
            burstSprite.alpha = alpha;
            yield return new WaitForSeconds(Time.deltaTime);
            alpha -= alphaFadeSpeed * Time.deltaTime;
        }

        // Live particles are cleared before the object is destroyed, and the saved alpha is
        // restored afterwards so the next run starts from the sprite's configured alpha.
        starParticles.Stop();
        starParticles.Clear();
        Destroy(starParticles.gameObject);
        burst.GetComponent<UISprite>().enabled = false;

        burstSprite.alpha = originalAlpha;
    }

    private void EnableRendering()
    {
        numberLabel.GetComponent<UILabel>().enabled = true;
        bonus.GetComponent<UISprite>().enabled = true;
        tokens.GetComponent<UISprite>().enabled = true;
        burst.GetComponent<UISprite>().enabled = true;
    }

    private void DisableRendering()
    {
        numberLabel.GetComponent<UILabel>().enabled = false;
        bonus.GetComponent<UISprite>().enabled = false;
        tokens.GetComponent<UISprite>().enabled = false;
        burst.GetComponent<UISprite>().enabled = false;
    }
    
    private void StoreOriginalTransforms()
    {
        originalPositions[0] = numberLabel.transform.localPosition;
        originalPositions[1] = bonus.transform.localPosition;
        originalPositions[2] = tokens.transform.localPosition;

        originalScales[0] = numberLabel.transform.localScale;
        originalScales[1] = bonus.transform.localScale;
        originalScales[2] = tokens.transform.localScale;
    }

    private void RestoreOriginalTransforms()
    {
        numberLabel.transform.localPosition = originalPositions[0];
        bonus.transform.localPosition = originalPositions[1];
        tokens.transform.localPosition = originalPositions[2];

        numberLabel.transform.localScale = originalScales[0];
        bonus.transform.localScale = originalScales[1];
        tokens.transform.localScale = originalScales[2];
    }

    private string FormatNumber(int numberValue)
    {
        // The n0 format adds group separators for the current culture and drops decimals, so 12500
        // becomes 12,500 under an English culture.
        return ($"{numberValue:n0}");
    }

}
