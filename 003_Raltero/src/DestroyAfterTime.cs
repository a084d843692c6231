/*
 * Destroys its GameObject time seconds after Start by scheduling KillSelf.
 */
using UnityEngine;

public class DestroyAfterTime : MonoBehaviour {

    public float time = 1;

	// Use this for initialization
	void Start () {
        Invoke("KillSelf", time);
	}

    void KillSelf() {
        Destroy(gameObject);
    }
}
