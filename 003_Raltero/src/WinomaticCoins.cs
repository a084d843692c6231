/*
 * Throws every child coin out in a burst and puts them away four seconds later. Burst scatters
 * each child around the parent, activates it and pushes it upward plus a random direction; Off
 * then stops, hides and recenters them so the next Burst starts from rest.
 */
using UnityEngine;
using System.Collections;

public class WinomaticCoins : MonoBehaviour 
{
	public float upwardForce;

	public float randomForce;
	public float randomTorque;
	
	public void Burst()
	{
		foreach (Transform child in transform)
		{
			child.localPosition = new Vector3(Random.Range(-1.5f, 1.5f), Random.Range(-0.5f, 0.5f), Random.Range(-0.5f, 0.5f));
			child.localEulerAngles = new Vector3(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360));
			
			Rigidbody child_body = child.GetComponent<Rigidbody>();
			child.gameObject.SetActive(true);

			child_body.AddForce(Vector3.up*upwardForce + Random.onUnitSphere*randomForce);
			child_body.AddTorque(Random.onUnitSphere*randomTorque);
		}
		
		StartCoroutine(Off());
	}

	IEnumerator Off ()
	{
		yield return new WaitForSeconds(4f);
		
		foreach (Transform child in transform)
		{
			Rigidbody child_body = child.GetComponent<Rigidbody>();
			child_body.velocity = Vector3.zero;
			child_body.angularVelocity = Vector3.zero;

			child.gameObject.SetActive(false);
			child.localPosition = Vector3.zero;
		}
	}
}
