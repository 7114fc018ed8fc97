/*
 * Kills a player who stays in a tunnel zone without rolling. Entering starts a check every 0.05
 * seconds, and leaving stops it and counts a tunnel passed. The check raises TrapTriggered with a
 * 2-second reset unless the player is rolling or immortal, then stops polling.
 */
using UnityEngine;
using Melmetra.GearJackBH;

public class DeathZone : MonoBehaviour 
{
	public DeathType Death;
	
	public ButtonType CheckButton = ButtonType.Roll;
	
	private bool stillInside;
	
	private void OnTriggerEnter(Collider hit)
	{
		if(!stillInside && hit.CompareTag("Player"))
		{
			stillInside = true;
			InvokeRepeating("Check", 0, 0.05f);
		}
	}
	
	private void OnTriggerExit(Collider hit)
	{
		if(hit.CompareTag("Player") && stillInside) 
		{
			stillInside = false;
			SaveSystem.Stats.Add("tunnels", 1, StatsType.Current);
			CancelInvoke("Check");
		}
	}
	
	private void Check() 
	{
		if(!GameManager.Input.Rolling && CheckButton == ButtonType.Roll && !GameManager.Player.Immortal && stillInside) 
		{
			GA.API.Design.NewEvent("death:tunnel", 1);
			
			SaveSystem.Stats.Add("tunnel_deaths", 1, StatsType.Current);
			
			Events.instance.Raise(new TrapTriggered(Death, 2, Vector3.zero));
			
			CancelInvoke("Check");
		}
	}
}
