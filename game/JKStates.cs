/// <summary>
/// The player's states; each begins by cross-fading the Animator to its animation.
/// JKController moves the player in the run and falling states.
/// </summary>
public class JKRunState : SKState<JKController>
{
	public override void begin() { _context.Animator.CrossFade("Run", 0.1f); }
}

public class JKFallingState : SKState<JKController>
{
	public override void begin() { _context.Animator.CrossFade("Falling", 0.1f); }
}

public class JKSlidingState : SKState<JKController>
{
	public override void begin() { _context.Animator.CrossFade("Sliding", 0.1f); }
}

public class JKCartSlidingState : SKState<JKController>
{
	public override void begin() { _context.Animator.CrossFade("CartSliding", 0.1f); }
}
