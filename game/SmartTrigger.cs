/*
 * Runs one configurable action when its chosen event occurs: on load, on player enter or exit, or
 * on click. DoTrigger activates or deactivates a target object or plays an animation, then may
 * play a sound, shake the camera and add to a stat. DoTrigger is virtual, so subclasses can gate
 * or extend it.
 */
using UnityEngine;
using Melmetra.GearJackBH;

public class SmartTrigger : MonoBehaviour 
{
	public TriggerAction Action = TriggerAction.Normal;
	public TriggerOn TriggerOn = TriggerOn.Enter;
	
	public GameObject GameObjectTarget;
	
	public Animation AnimationTarget;
	public bool SetAnimation;
	public string AnimationName;
	public float AnimationSpeed = 1;
	
	public bool PlaySound;
	public SoundEffect SoundEffect = SoundEffect.Impact;
	public float SoundVolume = 1;
	
	public bool ShakeCamera;
	public Vector3 ShakePower = Vector3.one;
	public float ShakeDuration = 1;

	public bool SetStat;
	public string StatName;
	public StatsType StatsType = StatsType.Highest;
	public int StatValue = 1;

    public bool WorksOnSneak = true;

	protected virtual void Start() 
	{
		if(TriggerOn == TriggerOn.OnLoaded)
		{
			DoTrigger();
		}
	}

	protected virtual void OnTriggerEnter(Collider hit)
	{
		if(TriggerOn == TriggerOn.Enter && hit.CompareTag("Player")) DoTrigger();
	}
	
	protected virtual void OnTriggerExit(Collider hit)
	{
		if(TriggerOn == TriggerOn.Exit && hit.CompareTag("Player")) DoTrigger();
	}
	
	/// <summary>
	/// Touch mode fires on any click, with no player check.
	/// </summary>
	protected virtual void OnClick()
	{
		if(TriggerOn == TriggerOn.Touch) DoTrigger();
	}
	
	protected virtual void DoTrigger()
	{
        // Each early return here or below also skips the sound, shake and stat steps: a sneaking
        // player stops the trigger when WorksOnSneak is off, and so does a missing target for the
        // chosen action.
        if (!WorksOnSneak && GameManager.Player.Sneaking) return;

		// setting the status
		if(Action == TriggerAction.Animate)
		{
			// anim is null?
			if(AnimationTarget == null) return;
			// Without SetAnimation, or with an empty name, the target's default clip plays.
			if(SetAnimation && AnimationName != string.Empty) AnimationTarget.Play(AnimationName);
			else AnimationTarget.Play();
		} 
		else if(Action == TriggerAction.Normal)
		{
			// no game object?
			if(GameObjectTarget == null) return;
			GameObjectTarget.SetActive(true);
		}
		else if(Action == TriggerAction.Deactivate)
		{
			// no game object?
			if(GameObjectTarget == null) return;
			GameObjectTarget.SetActive(false);
		}

        // play some sound?
		if(PlaySound) GameManager.Audio.PlaySE(SoundEffect, SoundVolume);
         
		// shake camera?
		if(ShakeCamera) PlatformCamera.Instance.Shake(ShakePower, ShakeDuration);

		// change a stat?
		if(SetStat && StatName != string.Empty) SaveSystem.Stats.Add(StatName, StatValue, StatsType);
	}
}
