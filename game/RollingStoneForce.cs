/*
 * Sets the rigidbody's velocity to Direction times Speed every physics step, for example (5, -0.5,
 * 0) with the defaults.
 */
using UnityEngine;

public class RollingStoneForce : MonoBehaviour 
{
	public float Speed = 5;
	
	public Vector3 Direction = new Vector3(1,-0.1f,0);
	
	private void FixedUpdate()
	{
		rigidbody.velocity = Direction * Speed;
	}
}
