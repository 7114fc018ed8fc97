/*
 * Kills the player through a trap event. As a trigger, it may spawn a death effect and raises
 * TrapTriggered when the player enters; as a solid collider, it raises the same event on contact.
 * TrapTriggered carries the death type, reset time and offset to listeners.
 */
using UnityEngine;

public class DeathTrigger : MonoBehaviour 
{
	public DeathType Death;
	public GameObject DeathPrefab;
	public Transform SpawnPoint;
	public bool IsSolid;
	public Vector3 Offset = new Vector3(0,0,0);
	public float ResetTime = 2;
		
	
	private void Start () 
	{
		// Non-solid traps become triggers at start, so they report through OnTriggerEnter, while
		// solid ones report through OnCollisionEnter.
		if(!IsSolid)
			collider.isTrigger = true;
	}

	private void OnTriggerEnter(Collider hit)
	{
		// is a trigger
		if(!IsSolid)
		{
			// A spawned effect appears at SpawnPoint plus Offset, or at the player's position plus
			// Offset when there is no SpawnPoint.
			if(hit.CompareTag("Player")) 
			{
				// if DeathPrefab is setted, then spawn
				if(DeathPrefab != null) 
					Spawner.Spawn(DeathPrefab, SpawnPoint != null ? SpawnPoint.position + Offset : hit.transform.position + Offset , Quaternion.identity);
				
				Events.instance.Raise(new TrapTriggered(Death, ResetTime, Offset));
			}
		}
	
	}

	private void OnCollisionEnter(Collision hit)
	{
		// is solid, ouch!!!
		if(hit.gameObject.CompareTag("Player")) Events.instance.Raise(new TrapTriggered(Death, ResetTime, Offset));
	}
}

public class TrapTriggered : GameEvent
{
	public DeathType Death;
	public float Time;
	public Vector3 Offset;
	
	public TrapTriggered(DeathType death, float time, Vector3 offset)
	{
		Death = death;
		Time = time;
		Offset = offset;
	}
}
