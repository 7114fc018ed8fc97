/*
 * The first time the player enters, plays the quake sound when SoundVolume is positive and shakes
 * the camera with Power for Duration; later entries are ignored.
 */
using UnityEngine;
using Melmetra.GearJackBH;

public class ShakeTrigger : MonoBehaviour 
{
	public Vector3 Power;
	
	public float Duration;
	
	public float SoundVolume = 1;
	
	private bool triggered;
	
	public void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Player") && !triggered) 
		{
			triggered = true;
			
			if(SoundVolume > 0)
  				GameManager.Audio.PlaySE(SoundEffect.Quake,  SoundVolume);
			
			PlatformCamera.Instance.Shake(Power, Duration);
		}
	}
}
