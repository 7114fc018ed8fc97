using UnityEngine;
using Melmetra.GearJackBH;

/// <summary>
/// While the player is inside, not sneaking sets off the target once, with its signal, sound and
/// stat. No TrapTriggered is raised here.
/// </summary>
public class SneakZone : MonoBehaviour 
{
	public DeathType Death;
	
	public Animation Target;
	public string ActiveAnimation;
	public string TriggeredAnimation;
	public string FinalIdleAnimation;
	
	public GameObject Signal;
	
	public SoundEffect SoundEffect = SoundEffect.Worm;
	
	private bool triggered;

    private bool started;

    public bool StopOnExit = true;

	/// <summary>
	/// Speeds for the active, triggered and final idle animations, in that order.
	/// </summary>
	public float[] AnimSpeed = new float[] { 1,1,1 };
	
	public float GameOverDelay = 2;
	
	private void Start()
	{
		if(ActiveAnimation != string.Empty) Target[ActiveAnimation].speed = AnimSpeed[0];
		if(TriggeredAnimation != string.Empty) Target[TriggeredAnimation].speed = AnimSpeed[1];
		if(FinalIdleAnimation != string.Empty) Target[FinalIdleAnimation].speed = AnimSpeed[2];
	}
	
	private void OnTriggerEnter(Collider hit)
	{
		// check if the player is already inside
		if(!started && hit.CompareTag("Player"))
		{
            // Cleared on exit, so re-entering restarts polling.
            started = true;
            
            // play the animation
            if (!triggered && ActiveAnimation != string.Empty) Target.CrossFade(ActiveAnimation);

			// Polls every 0.1 s until exit.
			InvokeRepeating("Check", 0, 0.1f);

            // set stuffs for the player
            GameManager.Player.InsideSneakZone = true;
		}
	}
	
	private void OnTriggerExit(Collider hit)
	{
		if(hit.CompareTag("Player")) 
		{
            // Exit stops polling even after the trap has fired.
            CancelInvoke("Check");
            started = false;

            // if the player has not been triggered, stop the animation
            if (!triggered && StopOnExit && Target.IsPlaying(ActiveAnimation))
            {
                // With no final idle the target stops. Otherwise it blends into the idle.
                if (FinalIdleAnimation == string.Empty) Target.Stop();
                else Target.CrossFade(FinalIdleAnimation);
            }
			
			// unsets the setting
            GameManager.Player.InsideSneakZone = false;

		}
	}
	
	private void Check()
	{
        // triggered is set at the end, so this body runs at most once.
        if (!triggered && !GameManager.Player.Sneaking)
        {
			if(Signal != null) Signal.SetActive(false);
			
			// remove the flag from player
			GameManager.Player.InsideSneakZone = false;
			
			// Activated before playing so the triggered clip can run. The idle is queued only if
			// that clip actually started.
			Target.gameObject.SetActive(true);
			Target.Play(TriggeredAnimation);
			
			// change the animation to idle
			if(Target.IsPlaying(TriggeredAnimation) && FinalIdleAnimation != string.Empty) 
				Target.CrossFadeQueued(FinalIdleAnimation);
			
			// play sound
			GameManager.Audio.PlaySE(SoundEffect, 1);
			
			// add stats
			if(Death == DeathType.Monster)
				SaveSystem.Stats.Add("w_monsters", 1, StatsType.Current);
			else if(Death == DeathType.Bridge)
				SaveSystem.Stats.Add("f_bridges", 1, StatsType.Current);
			
			triggered = true;
		}
	}
}
