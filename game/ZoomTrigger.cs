/*
 * On the first trigger entry by any collider, waits Delay seconds and then applies the camera's
 * custom zoom with Offset, Zoom and Speed.
 */
using UnityEngine;
using System.Collections;

public class ZoomTrigger : MonoBehaviour 
{
	public float Delay;
	public float Zoom = 6;
	public float Speed = 1.5f;
	public Vector3 Offset = Vector3.zero;
	
	private bool triggered;
	
	private IEnumerator OnTriggerEnter()
	{
		if(!triggered) 
		{
			triggered = true;
			
			yield return new WaitForSeconds(Delay);
			
			PlatformCamera.Instance.CustomZoom(Offset, Zoom, Speed);
		}
	}
}
