/*
 * Sends the player along a spline path on first entry. It flags the player as tricking, hides the
 * sprite, counts the trick, plays a sound, switches the animation and tweens the player's
 * transform over Duration. An optional time slow-down starts after SlowDownDelay. When the tween
 * completes, OnComplete crossfades to falling, calls ReduceGravity(0.1) and restores the animation
 * speed and time scale.
 */
using UnityEngine;
using System.Collections.Generic;
using Melmetra.GearJackBH;

[ExecuteInEditMode]
public class Trick : MonoBehaviour
{
	public string Animation = "Trick";
	public float AnimationSpeed = 1;
	public float Duration = 1;
	public GameObject Sprite;
	
	public Transform[] Path;
	public bool IsLoop;
	
	public float SlowDown = 1;
	public float SlowDownDelay = 0.2f;
	public float SlowDownDuration = 0.5f;
	
	private List<Vector3> points = new List<Vector3>();
	
	private GoTweenConfig config; 
	private GoSpline path;
	
	private bool fired;
	
	private void OnComplete(object tween)
	{	
		GameManager.Player.Animator.CrossFade("Falling", 0.1f);
		GameManager.Player.ReduceGravity(0.1f);
		GameManager.Player.Trick = false;
		GameManager.Player.Animator.speed = 1;
		Time.timeScale = 1;
	}
	
	private void OnTriggerEnter(Collider hit)
	{
		// Ignored while teleporting, and fires only once per instance.
		if(hit.CompareTag("Player") && !fired && GameManager.Instance.CurrentState != GameState.Teleporting) 
		{
			GameManager.Player.Trick = true;
			
			Sprite.SetActive(false);
			SaveSystem.Stats.Add("tricks", 1, StatsType.Current);
			
			GameManager.Audio.PlaySE(SoundEffect.Trick, 1);
			
			fired = true;			
			CalculatePath();
			
			GameManager.Player.Animator.CrossFade(Animation, 0.5f);
			GameManager.Player.Animator.speed = AnimationSpeed;
			
			if(SlowDown > 0 && SlowDownDuration > 0)
			{
				Invoke("DoSlowDown", SlowDownDelay);
			}			
			
			Go.to(GameManager.Player.CachedTransform, Duration, config);
		}
	}
	
	private void CalculatePath()
	{
		// The player's current position takes the place of Path[0] as the spline's start, so the
		// loop begins at index 1.
		points.Add(GameManager.Player.CachedTransform.position);
		
		// add all path to go spline
		for(int i = 1 ; i < Path.Length ; i++)
		{
			points.Add(Path[i].position);
		}
		
		path = new GoSpline(points);
			
		config = new GoTweenConfig();
		config.positionPath(path);
		config.onCompleteHandler = OnComplete;
	}
	
	private void DoSlowDown()
	{
		Time.timeScale = SlowDown;
		// Invoke delays run on scaled time, so with SlowDown 0.5 and SlowDownDuration 0.5 the
		// reset comes after about one real second.
		Invoke("ResetSlowDown", SlowDownDuration);
	}
	
	private void ResetSlowDown()
	{
		Time.timeScale = 1;
	}
	
	private void OnDrawGizmos()
	{
		// The gizmo path uses every Path point, including Path[0].
		Vector3[] points = new Vector3[Path.Length];
		
		for(int i = 0 ; i < Path.Length ; i++)
		{
			points[i] = Path[i].position;
		}
		
		path = new GoSpline(points);
		path.drawGizmos(30);
	}
}
