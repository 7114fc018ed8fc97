/*
 * Plays a sound Delay seconds after the player enters the trigger, at Volume, using the assigned
 * clip when set and otherwise the chosen sound effect.
 */
using UnityEngine;

public class PlayAudioOnTrigger : MonoBehaviour
{	
	public AudioClip Audio;
	public SoundEffect Effect;
	public float Delay;
	public float Volume = 1;
	
	private void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Player")) 
		{
            Invoke("Play", Delay);
		}
	}
	
	private void Play()
	{
		if(Audio) GameManager.Audio.PlayOneShot(Audio, Volume);
		else GameManager.Audio.PlaySE(Effect, Volume);		
	}
}
