using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's start in the scene: hands out the managers (components on its object and its
/// children), keeps the game state and the level, and runs deaths, revivals, teleports and restarts.
/// </summary>
public class GameManager : MonoBehaviour
{
	public static GameManager Instance;
	public static JKController Player;
	public static AudioManager Audio;
	public static GUIManager GUI;
	public static GameDatabase DB;
	public static ScoreManager Score;
	public static MissionManager Missions;
	public static SocialManager Social;
	public static InputManager Input;
	public static Level CurrentLevel;

	public List<Level> Levels;
	public Vector3 StartPosition;

	public GameState CurrentState { get; private set; }

	private void Awake()
	{
		Instance = this;
		DB = new GameDatabase();
		Player = GetComponentInChildren<JKController>();
		Audio = GetComponentInChildren<AudioManager>();
		GUI = GetComponentInChildren<GUIManager>();
		Score = GetComponentInChildren<ScoreManager>();
		Missions = GetComponentInChildren<MissionManager>();
		Social = GetComponentInChildren<SocialManager>();
		Input = GetComponentInChildren<InputManager>();
		CurrentLevel = Levels.Find(l => l.IsStartLevel);
		Events.instance.AddListener<TrapTriggered>(OnTrapTriggered);
	}

	private void OnDestroy()
	{
		Events.instance.RemoveListener<TrapTriggered>(OnTrapTriggered);
	}

	public void ChangeGameState(GameState state)
	{
		CurrentState = state;
		Events.instance.Raise(new GameStateChanged(state));

		if(state == GameState.Saved)
		{
			// revived: the run goes on
			Player.Alive = true;
			Player.Machine.changeState<JKRunState>();
			ChangeGameState(GameState.Playing);
		}
	}

	/// <summary>
	/// Moves the run to another unlocked level, the player at its start.
	/// </summary>
	public void Teleport()
	{
		ChangeGameState(GameState.Teleporting);
		List<Level> levels = Levels.FindAll(l => !l.IsLocked && l != CurrentLevel);
		CurrentLevel = levels[Random.Range(0, levels.Count)];
		Player.PlaceTo(StartPosition);
		ChangeGameState(GameState.Teleported);
		ChangeGameState(GameState.Playing);
	}

	public void RestartGame(bool reload, float delay, bool play)
	{
		StartCoroutine(NewRun(delay, play));
	}

	private IEnumerator NewRun(float delay, bool play)
	{
		yield return new WaitForSeconds(delay);
		Player.Alive = true;
		Player.PlaceTo(StartPosition);
		Player.Machine.changeState<JKRunState>();
		ChangeGameState(GameState.Idle);
		if(play) ChangeGameState(GameState.Playing);
	}

	private void OnTrapTriggered(TrapTriggered e)
	{
		if(!Player.Alive) return;

		// the shield takes the hit
		if(Player.Immortal)
		{
			Player.Shield.Disable();
			return;
		}

		Player.Alive = false;
		Player.Animator.Play("Death" + e.Death);
		Invoke("Die", e.Time);
	}

	private void Die()
	{
		ChangeGameState(GameState.Death);
	}
}
