/*
 * Enables or disables groups of colliders whenever Cinemachine activates a camera. For each
 * configured group, the colliders are switched on only if the new camera appears in that group's
 * camera list.
 */
using System;
using Cinemachine;
using UnityEngine;

public class ColliderToggleOnCameraCut : MonoBehaviour
{
	[Serializable]
	public class CollidersActiveInView
	{
		public CinemachineVirtualCamera[] activeInCameras;
		public Collider[] targetColliders;
    }

	[SerializeField]
	private CollidersActiveInView[] viewPortTriggersConfiguration;

	public void OnCameraActivated(ICinemachineCamera newCam, ICinemachineCamera oldCam)
	{
		UpdateColliders(newCam);
	}

	private void UpdateColliders(ICinemachineCamera newCam)
	{
		ICinemachineCamera ocvm = newCam;

		// A state-driven camera is replaced by its live child, so the lists should hold the child
		// virtual cameras.
		if (newCam is CinemachineStateDrivenCamera) {
			ocvm = (newCam as CinemachineStateDrivenCamera).LiveChild;
		}

		foreach (var configuration in viewPortTriggersConfiguration)
		{
			// A collider listed in several groups ends up with the state set by the last group in
			// the array.
			var enable = Array.IndexOf(configuration.activeInCameras, ocvm) != -1;

			foreach (var targetCollider in configuration.targetColliders)
			{
				targetCollider.enabled = enable;
			}
		}
    }
}
