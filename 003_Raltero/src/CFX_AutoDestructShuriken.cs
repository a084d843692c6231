/*
 * On enable, checks every half second until the particle system and all of its children have
 * stopped being alive, then deactivates or destroys this GameObject. It always waits once before
 * the first check.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof (ParticleSystem))]
public class CFX_AutoDestructShuriken : MonoBehaviour
{
    public bool OnlyDeactivate;

    void OnEnable()
    {
        StartCoroutine("CheckIfAlive");
    }

    IEnumerator CheckIfAlive()
    {
        do
        {
            yield return new WaitForSeconds(0.5f);
        } while (GetComponent<ParticleSystem>().IsAlive(true));
        if (OnlyDeactivate)
        {
            gameObject.SetActive(false);
        }
        else
        {
            GameObject.Destroy(gameObject);
        }
    }
}
