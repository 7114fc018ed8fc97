/*
 * On the first trigger entry by any collider, waits Delay seconds and then clears the camera's
 * custom zoom; later entries do nothing.
 */
using UnityEngine;
using System.Collections;

public class ResetZoomTrigger : MonoBehaviour 
{
	public float Delay;
	
	private bool triggered;
	
	private IEnumerator OnTriggerEnter()
	{
		if(!triggered) 
		{
			triggered = true;
			yield return new WaitForSeconds(Delay);
			PlatformCamera.Instance.ResetCustomZoom();
		}
	}
}
