// Stand-in for the StateKit state machine plug-in: states of a context and their machine. Not StateKit's code.
using System;
using System.Collections.Generic;

public abstract class SKState<T>
{
	protected T _context;
	protected SKStateMachine<T> _machine;

	internal void setMachineAndContext(SKStateMachine<T> machine, T context)
	{
		_machine = machine;
		_context = context;
	}

	public abstract void begin();

	// A state with nothing to undo when it ends keeps this.
	public virtual void end()
	{
	}
}

public class SKStateMachine<T>
{
	private T context;
	private Dictionary<Type, SKState<T>> states = new Dictionary<Type, SKState<T>>();

	public SKState<T> currentState { get; private set; }

	public SKStateMachine(T context)
	{
		this.context = context;
	}

	// Ends the current state and begins an R (one instance per type, made on first use).
	public R changeState<R>() where R : SKState<T>, new()
	{
		if (currentState != null) currentState.end();
		SKState<T> state;
		if (!states.TryGetValue(typeof(R), out state))
		{
			state = new R();
			state.setMachineAndContext(this, context);
			states[typeof(R)] = state;
		}
		currentState = state;
		state.begin();
		return (R)state;
	}
}
