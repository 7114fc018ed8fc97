/*
 * While visible, toggles a lava spout every Duration seconds after StartDelay. Turning on plays
 * the sound and the particles, turning off stops them, and the collider follows the state.
 */
using UnityEngine;

public class VolcanSprout : MonoBehaviour {
	
	public ParticleSystem Particles;
	public Collider Collider;
	private bool state;
	
	public float StartDelay = 1;
	
	public float Duration = 3;
	
	public void OnBecameVisible()
	{
		InvokeRepeating("Show", StartDelay, Duration);
	}
	
	public void OnBecameInvisible()
	{
		CancelInvoke("Show");
	}
	
	public void Show()
	{
		state = !state;
		
		if(state)
		{
			GameManager.Audio.PlaySE(SoundEffect.LavaSprouts, 1);
			Particles.Play();
		}
		else Particles.Stop();
		
		Collider.enabled = state;
	}
}
