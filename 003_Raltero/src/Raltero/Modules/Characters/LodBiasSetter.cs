using System.Collections;
using UnityEngine;

namespace Raltero.Modules.Characters
{
/// <summary>
/// Adjusts the LOD bias based on resolution.
/// </summary>
public class LodBiasSetter : MonoBehaviour
{
	/// <summary>
	/// The height of a reference resolution.
	/// </summary>
	public float referenceHeightPixels = 640f;
	
	/// <summary>
	/// The bias at the reference height.
	/// </summary>
	public float referenceBias = 0.7f;

	/// <summary>
	/// The power to which to raise the ratio between the actual height and the reference.
	/// </summary>
	public float deviationPower = 1.55f;
	
	/// <summary>
	/// The last screen height seen; the bias is only recomputed when the height changes.
	/// </summary>
	private int prevScreenHeight;

	private float origBias;
	private bool started;

	private void Start()
	{
		started = true;
		// The original bias is captured so that OnDestroy can restore the global quality setting.
		origBias = QualitySettings.lodBias;
		SetBias();

		StartCoroutine(DoUpdate());
	}

	private IEnumerator DoUpdate()
	{
		prevScreenHeight = Screen.height;

		// Loops until the component is destroyed; while disabled or inactive, checks are skipped
		// but the loop continues.
		while(this)
		{
			if(enabled && gameObject.activeInHierarchy)
			{
				int newScreenHeight = Screen.height;

				if(newScreenHeight != prevScreenHeight)
				{
					prevScreenHeight = newScreenHeight;
					
					SetBias();
				}
			}

			// Yielding a float waits one frame, not half a second, so the height is polled every
			// frame.
			yield return 0.5f;
		}
	}

	private void SetBias()
	{
		// Example: at a height of 1280, the bias is 0.7 × 2^1.55 ≈ 2.05; at 640 it is 0.7.
		QualitySettings.lodBias = referenceBias * Mathf.Pow(Screen.height / referenceHeightPixels, deviationPower);
	}

	private void OnDestroy()
	{
		// The global bias is restored only if Start ran, because origBias is unset otherwise.
		if(started)
		{
			// restore
			QualitySettings.lodBias = origBias;
		}
	}
}
}
