using UnityEngine;

/// <summary>
/// Runs in edit mode too; textMesh must be assigned or Update throws.
/// </summary>
[ExecuteInEditMode]
public class TextMeshAnimateColor : MonoBehaviour {

	public TextMesh textMesh;

	public Color TextColor = Color.white;
	
	// Update is called once per frame
	void Update () {
		textMesh.color = TextColor;
	}
}
