/*
 * Drives a press trap: it sets the clip's playback speed at start, and PlaySound plays its audio
 * when audio is enabled and shakes the camera.
 */
using UnityEngine;

public class Press : MonoBehaviour
{
	public float Speed = 1;
	public Vector3 Power = Vector3.one;
	public string AnimationName = "Press-Close";
	public float Duration = 0.5f;
	
	private Animation _animation;
	
	public void Start()
	{
		// The speed is only written when it differs from 1.
		if(Speed != 1)
		{
			_animation = animation;
			_animation[AnimationName].speed = Speed;
		}
	}
	
	public void PlaySound()
	{
		if(SaveSystem.Settings.AudioEnabled) audio.Play();
		PlatformCamera.Instance.Shake(Power, Duration);
	}
	
	/// <summary>
	/// Visibility switches the component's enabled flag on and off.
	/// </summary>
	public void OnBecameVisible()
	{
		enabled = true;
	}
	
	public void OnBecameInvisible()
	{
		enabled = false;
	}
}
