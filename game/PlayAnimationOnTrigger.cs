using UnityEngine;

public class PlayAnimationOnTrigger : MonoBehaviour {

	public Animation anim;
	public string animName;
	
	public bool mecanim;
	public string stateName = string.Empty;
	public Animator _animator;
	
	public float speed = 1.0f;

	private void Start() 
	{
		// With speed 1 the clip keeps its speed. The speed goes to the clip that plays on trigger.
		// Mecanim states are never touched here.
		if(speed != 1 && !mecanim)
		{
			anim[animName != string.Empty ? animName : anim.clip.name].speed = speed;
		}
	}

	private void OnTriggerEnter(Collider hit)
	{
		if(hit.CompareTag("Player") && !mecanim) 
		{
			// An empty animName plays the component's default clip.
			if(animName != string.Empty)
				anim.Play(animName);
			else
				anim.Play();
        }
		else if(hit.CompareTag("Player") && mecanim)
		{
			_animator.Play(stateName);
		}
	}
}
