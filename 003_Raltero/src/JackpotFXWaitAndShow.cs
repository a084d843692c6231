/*
 * After WaitTime seconds, activates this object's first child if it is inactive, then toggles its
 * sprite once through GenericSpriteSwap on the same object.
 */
using UnityEngine;
using System.Collections;

public class JackpotFXWaitAndShow : MonoBehaviour
{
    public float WaitTime;

    void Start() //Run code when script started
    {
        StartCoroutine(ShowShadowAndSwap());
    }

    IEnumerator ShowShadowAndSwap()
    {
        yield return new WaitForSeconds(WaitTime);

        // GetChild(0) needs at least one child, or it throws.
        GameObject shadow = transform.GetChild(0).gameObject;
        if (!shadow.activeSelf)
        {
            shadow.SetActive(true);
        }

        gameObject.GetComponent<GenericSpriteSwap>().SwapSprite();

    }

    void Update()
    {
        
    }
}
