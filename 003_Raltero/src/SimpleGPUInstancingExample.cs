using UnityEngine;

/// <summary>
/// On Awake turns on instancing for the material and spawns 1000 prefab copies. Copies are spread
/// in a cube of half-size 4 raised by 4 on Y, each given a random colour through its own property
/// block.
/// </summary>
public class SimpleGPUInstancingExample : MonoBehaviour
{
	public Transform Prefab;
	public Material InstancedMaterial;

	void Awake()
	{
		InstancedMaterial.enableInstancing = true;

		float boundary = 4.0f;
		for (int i = 0; i < 1000; i++)
		{
			Transform newTransform = Instantiate(Prefab, new Vector3(Random.Range(-boundary, boundary), boundary + Random.Range(-boundary, boundary), Random.Range(-boundary, boundary)), Quaternion.identity);

			MaterialPropertyBlock props = new MaterialPropertyBlock();
			var color = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
			// Property blocks set a per-renderer colour without creating new material instances.
			props.SetColor("_Color", color);
			newTransform.GetComponent<MeshRenderer>().SetPropertyBlock(props);
		}
	}
}
