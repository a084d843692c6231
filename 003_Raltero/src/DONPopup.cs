/*
 * Slides the popup along the waypoint path each time it is enabled: a delayed, eased tween drives
 * DONPan from 0 to 1, and disabling stops it and snaps back to the first waypoint.
 */
using UnityEngine;

public class DONPopup : MonoBehaviour {

    [SerializeField]
    private Transform[] position;

	// Use this for initialization
	void Start () {
	
	}

    void OnEnable()
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1, "time", 0.5f, "easetype", iTween.EaseType.easeInOutCirc, "onupdate", "DONPan", "delay", 0.2f));
    }

    void OnDisable()
    {
        iTween.Stop(gameObject);
        gameObject.transform.position = position[0].position;
    }

    void DONPan(float p)
    {
        iTween.PutOnPath(gameObject, position, p);
    }

	// Update is called once per frame
	void Update () {
	
    }
}
