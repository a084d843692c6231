/*
 * Plays a one-shot ring effect. The circle stays hidden for initialDelay, then appears at
 * initialOpacity and fades while the object grows toward finalScale times its starting size. The
 * object destroys itself once opacity reaches zero.
 */
using UnityEngine;
using System.Collections;

public class BingoBallAppearanceAnimation : MonoBehaviour {

	public UISprite circleSprite;

	public float initialDelay = 0.25f;
	public float speed = 1.0f;
	
	public float initialOpacity = 0.4f;
	public float opacityFadeSpeed = 0.5f;
	public float finalScale = 2.5f;
	
	public float scaleSpeed = 1.0f;
	
	// Use this for initialization
	void Start () {
		StartCoroutine("AnimateCircle");
	}
	
	IEnumerator AnimateCircle () {
		Vector3 startScale = transform.localScale;
		Vector3 targetScale = startScale * finalScale;
		
		float currentOpacity = initialOpacity;
		circleSprite.alpha = 0;
		
		yield return new WaitForSeconds(initialDelay);
		
		circleSprite.alpha = initialOpacity;
		while (currentOpacity > 0) {
			// At 0.4 opacity, 0.5 fade speed and speed 1, the fade lasts about 0.8 seconds.
			currentOpacity -= opacityFadeSpeed * speed * Time.deltaTime;
			circleSprite.alpha = currentOpacity;

			
			// Each frame lerps from the current scale, which eases out toward targetScale without
			// quite reaching it; only opacity ends the loop.
			transform.localScale = Vector3.Lerp(transform.localScale, targetScale, Time.deltaTime * scaleSpeed * speed);
			
			yield return new WaitForSeconds(0);
		}
		
		// destroy yourself
		Destroy(gameObject);
	}
}
