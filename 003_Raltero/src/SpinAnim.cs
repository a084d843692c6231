/*
 * Animation-event hooks that toggle the "BoolSpin" parameter and step the "SpinType" integer up or
 * down by one on this object's Animator.
 */
using UnityEngine;

public class SpinAnim : MonoBehaviour
{
    public void StartAnim()
    {
        // Reads the current value and writes its opposite, so each call flips the spin state.
        gameObject.GetComponent<Animator>().SetBool("BoolSpin",!gameObject.GetComponent<Animator>().GetBool("BoolSpin"));
    }
    public void AddEndType()
    {
        gameObject.GetComponent<Animator>().SetInteger("SpinType",gameObject.GetComponent<Animator>().GetInteger("SpinType")+1);
    }
    public void SubEndType()
    {
        gameObject.GetComponent<Animator>().SetInteger("SpinType",gameObject.GetComponent<Animator>().GetInteger("SpinType")-1);
    }
}
