/*
 * On player entry, plays the worm sound, crossfades to the attack clip at 1.3 speed, raises
 * TrapTriggered with a 2-second reset and queues the idle clip after it.
 */
using UnityEngine;

public class WormTrap : MonoBehaviour 
{
	public Animation Target;
	public float ResetTime = 1;
	public string Attack = "Triggered";
	public string Idle = "Idle";

	
	private void Start()
	{
		Target[Attack].speed = 1.3f;
	}
  
	private void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Player")) 
		{
			GameManager.Audio.PlaySE(SoundEffect.Worm, 1);
			Target.CrossFade(Attack);
			
			Events.instance.Raise(new TrapTriggered(DeathType.Normal, 2, Vector3.zero));
			
			Target.CrossFadeQueued(Idle);
		}
	}
}
