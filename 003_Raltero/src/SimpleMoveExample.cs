using UnityEngine;

/// <summary>
/// Wanders the object around its start position. Each frame it moves part of the way toward a
/// target; once within 0.1 it picks a new random target 0.7–4 units away, clamped to
/// BoundingVolume.
/// </summary>
public class SimpleMoveExample : MonoBehaviour
{
	public Vector3 BoundingVolume = new Vector3(3.0f, 1.0f, 3.0f);
	public float Speed = 10.0f;

	private Vector3 m_previous;
	private Vector3 m_target;
	private Vector3 m_originalPosition;

	void Start()
	{
		m_originalPosition = transform.position;
		m_previous = transform.position;
		m_target = transform.position;
	}

	void Update()
	{
		// Interpolates from the last position, so each frame covers a Time.deltaTime × Speed
		// fraction of the remaining gap, for example 1/6 at 60 fps and Speed 10.
		transform.position = Vector3.Slerp(m_previous, m_target, Time.deltaTime * Speed);
		m_previous = transform.position;

		if (Vector3.Distance(m_target, transform.position) < 0.1f)
		{
			m_target = transform.position + Random.onUnitSphere * Random.Range(0.7f, 4f);
			// Clamps per axis, so at the box edge the target slides along the face.
			m_target.Set(Mathf.Clamp(m_target.x, m_originalPosition.x - BoundingVolume.x, m_originalPosition.x + BoundingVolume.x),
				Mathf.Clamp(m_target.y, m_originalPosition.y - BoundingVolume.y, m_originalPosition.y + BoundingVolume.y),
				Mathf.Clamp(m_target.z, m_originalPosition.z - BoundingVolume.z, m_originalPosition.z + BoundingVolume.z));
		}
	}
}
