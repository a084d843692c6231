using UnityEngine;
using System.Globalization;

public class WinController : MonoBehaviour {

    public UILabel winValue;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetWin(long win)
    {
        // Invariant culture keeps comma thousands separators on every device: 1234567 shows as
        // "1,234,567".
        winValue.text = string.Format(CultureInfo.InvariantCulture,"{0:n0}", win);
    }

}
