using UnityEngine;
using Melmetra.GearJackBH;

public class TrickSliding : MonoBehaviour {
	
	public float Speed = 1;
	public GameObject Sprite;
	public Animation Anim;
	public string AnimName;
	public string StatsName;
	/// <summary>
	/// The player is parented here so the animation carries it.
	/// </summary>
	public Transform Anchor;
	private bool started;
	
	private void Start() 
	{
		Anim[AnimName].speed = Speed;
	}
	
	private void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Player") && !started)
		{
			// stats
			SaveSystem.Stats.Add(StatsName, 1, StatsType.Highest);
			
			// player switch to ball
			GameManager.Player.SuitController.SwitchToBall(true);
			
			// play sound
			GameManager.Audio.PlaySE(SoundEffect.Trick, 0.3f);
			
			// disable the sprite
			Sprite.SetActive(false);
			
			// start the sliding state
			GameManager.Player.Machine.changeState<JKSlidingState>();

			// stop the jack control
			GameManager.Player.enabled = false;
			
			// attach to the player
			GameManager.Player.CachedTransform.parent = Anchor;
			// Player control is off beforehand, so the player script does not fight the animated
			// movement.
			GameManager.Player.PlaceTo(Anchor.position);
			
			// Played before started is set, so Update sees IsPlaying true first.
			Anim.Play();
			
			started = true;
		}
	}
	
	private void Update()
	{
		// if the animation has ended then set states
		if(started && !Anim.IsPlaying(AnimName))
		{
			// detach the player
			GameManager.Player.CachedTransform.parent = null;
			
			// start the jack control
			GameManager.Player.enabled = true;
			// Clears the rotation picked up from the anchor.
			GameManager.Player.CachedTransform.rotation = Quaternion.identity;
			
			// falling state
			GameManager.Player.Machine.changeState<JKFallingState>();
			
			// back to normal
			GameManager.Player.SuitController.SwitchToBall(false);
			
			// Cleared so the slide can run again.
			started = false;
		}
	}
}
