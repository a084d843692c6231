/*
 * Stops any 2D physics body whose collider enters this trigger, zeroing its velocity and spin and
 * putting it to sleep.
 */
using UnityEngine;

public class WinomaticDeadZone : MonoBehaviour 
{
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other)
		{
			Rigidbody2D root_body = other.GetComponentInParent<Rigidbody2D>();
			
			if (root_body)
			{
				// Halt the ball stone dead
				
				root_body.velocity = Vector2.zero;
				root_body.angularVelocity = 0;
				root_body.Sleep();
			}
		}		
	}
}
