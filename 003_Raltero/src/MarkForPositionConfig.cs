/*
 * Flags a GameObject, and optionally its children, for other code to treat as marked.
 */
using UnityEngine;

public class MarkForPositionConfig : MonoBehaviour {

    public bool markChildren = false;
}
