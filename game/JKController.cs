using UnityEngine;

/// <summary>
/// Jack, the player: runs forward at the run speed while the game is playing, falls to the
/// ground (GameManager.StartPosition.y) and wears the power-ups on its children.
/// </summary>
public class JKController : MonoBehaviour
{
	private const float GRAVITY = 30;
	private const float ACCELERATION = 10;

	public Animator Animator;
	public SuitController SuitController;
	public PowerUp Magnet;
	public PowerUp Shield;
	public PowerUp GearDoubler;
	public PowerUp MeterDoubler;
	public float MAX_RUN_SPEED = 12;

	public bool Alive = true;
	public bool InsideSneakZone;
	public bool Trick;

	private float speed;
	private float runSpeed;
	private float fall;
	private float gravity = 1;

	public Transform CachedTransform { get; private set; }
	public SKStateMachine<JKController> Machine { get; private set; }

	public bool Immortal { get { return Shield.IsEnabled; } }
	public bool Sneaking { get { return InsideSneakZone && GameManager.Input.Rolling; } }

	private void Awake()
	{
		CachedTransform = transform;
		runSpeed = MAX_RUN_SPEED;
		Machine = new SKStateMachine<JKController>(this);
		Machine.changeState<JKRunState>();
	}

	private void Update()
	{
		// the tricks and rides carry the player themselves
		bool moving = Machine.currentState is JKRunState || Machine.currentState is JKFallingState;
		if(!Alive || Trick || !moving || GameManager.Instance.CurrentState != GameState.Playing) return;

		speed = Mathf.MoveTowards(speed, runSpeed, ACCELERATION * Time.deltaTime);
		fall -= GRAVITY * gravity * Time.deltaTime;
		Vector3 p = CachedTransform.position;
		p.x += speed * Time.deltaTime;
		p.y += fall * Time.deltaTime;

		float ground = GameManager.Instance.StartPosition.y;
		if(p.y <= ground)
		{
			// landed: runs again with the whole gravity
			if(CachedTransform.position.y > ground || Machine.currentState is JKFallingState)
				Machine.changeState<JKRunState>();
			p.y = ground;
			fall = 0;
			gravity = 1;
		}
		CachedTransform.position = p;
	}

	/// <summary>
	/// The speed it runs at; it gets there at once or speeds up to it.
	/// </summary>
	public void SetSpeed(float speed, bool immediate)
	{
		runSpeed = speed;
		if(immediate) this.speed = speed;
	}

	/// <summary>
	/// Puts the player there at rest.
	/// </summary>
	public void PlaceTo(Vector3 position)
	{
		CachedTransform.position = position;
		speed = 0;
		fall = 0;
	}

	/// <summary>
	/// The fraction of gravity its fall uses until it lands and runs again.
	/// </summary>
	public void ReduceGravity(float factor)
	{
		gravity = factor;
	}

	public void EnableMagnet() { Enable(Magnet); }
	public void EnableShield() { Enable(Shield); }
	public void EnableGearDoubler() { Enable(GearDoubler); }
	public void EnableMeterDoubler() { Enable(MeterDoubler); }

	private void Enable(PowerUp powerUp)
	{
		powerUp.gameObject.SetActive(true);
		powerUp.Refresh();
	}
}
