/*
 * A UI Image that turns off maskable on Awake, so parent masks do not clip it.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Unmasked Image", 11)]

public class UnmaskedImage : Image
{
    protected override void Awake()
    {
        base.Awake();
        maskable = false;
    }
}
