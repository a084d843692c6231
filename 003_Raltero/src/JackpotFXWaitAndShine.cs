using UnityEngine;
using System.Collections;

public class JackpotFXWaitAndShine : MonoBehaviour
{
    //Global Variable

    public float ShiningTime = 0.25f; //How long letters got shine
    public float BurstChipsTime = 1.5f; //How long chips will burst after letters shone
    public float CelebrationTime = 7.3f; //How long will Jackpot win animation will play

    private int burstTime = 3;

    //Inspecter variable

    public float WaitTime; //How long will the script run until animation will trigger
    public Color[] ShadowColor; //Shadow color of letters in order with the 0 be the original and 1 be the tar
    public Transform[] Letters; //Letters array
    public Material[] ShadowMats; //Shadows material array
    public GameObject fxPrefab; //FX to burst chips prefab
    public Transform[] FXAnchor; //A sets of anchor to create explostion of chips

    private bool lightOn;

    /// <summary>
    /// The celebration destroys itself after CelebrationTime. That also stops the endless Shining
    /// loop.
    /// </summary>
    void Start()
    {
        Jukebox.Inst.PlaySFX("sfx_mm_winJackpot", 1f); //Jackpot sound play first
        StartCoroutine(AllLightOff()); //Run coroutine after a certain amount of wait time
        Destroy(gameObject, CelebrationTime); //Destroy itself

    }

    IEnumerator AllLightOff() //Trigger sprites of letters to swap to shadow sprites in order to make letters shine
    {

        yield return new WaitForSeconds(WaitTime);

        AllLightSwap();

        lightOn = false;

        StartCoroutine(Shining()); //Execute a function that run forever until the script get destroyed to make letters continue to shine
        StartCoroutine(BurstChips());

    }

    /// <summary>
    /// Toggles every letter's sprite and the shadow colour together. ShadowColor needs at least two
    /// entries: index 1 when turning on, index 0 when turning off.
    /// </summary>
    void AllLightSwap()
    {
        foreach (Transform trans in Letters)
        {
            trans.GetComponent<GenericSpriteSwap>().SwapSprite();
        }

        if (lightOn)
        {
            foreach (Material mat in ShadowMats)
            {
                mat.SetColor("_Color", ShadowColor[0]);
            }

            lightOn = false;
        }
        else
        {
            foreach (Material mat in ShadowMats)
            {
                mat.SetColor("_Color", ShadowColor[1]);
            }

            lightOn = true;
        }
    }

    /// <summary>
    /// Blinks every ShiningTime seconds until the object is destroyed.
    /// </summary>
    IEnumerator Shining()
    {
        while (true)
        {
            yield return new WaitForSeconds(ShiningTime);

            AllLightSwap();
        }
    }

    /// <summary>
    /// Three bursts use anchors in reverse order (FXAnchor[2], [1], [0]), so FXAnchor needs at
    /// least three entries. With the defaults they fire 1.5, 3 and 4.5 seconds after the lights
    /// start.
    /// </summary>
    IEnumerator BurstChips()
    {
        while (burstTime > 0)
        {
            yield return new WaitForSeconds(BurstChipsTime);

            int i = burstTime - 1;

            Jukebox.Inst.PlaySFX("sfx_coinSplash", 1f);

            GameObject temp = Instantiate(fxPrefab, FXAnchor[i].position, Quaternion.Euler(new Vector3(270, 180, 0)));
            temp.transform.parent = FXAnchor[i];
            // Each chip effect is removed 3 seconds after it spawns.
            Destroy(temp, 3f);

            burstTime--;
        }
    }
}
