using System;
using Melmetra.GearJackBH;
using UnityEngine;

/// <summary>
/// The run's score (the distance run, times Multi) and gears. A new run starts at Idle; at Over
/// the gears go to the "gears" balance and the best score is kept.
/// </summary>
public class ScoreManager : MonoBehaviour
{
	public static event Action<int> ScoreChanged;
	public static event Action<int> GearsChanged;

	private int score;
	private int best;
	private float meters;
	private float lastX;

	public int Score
	{
		get { return score; }
		set
		{
			score = value;
			if(ScoreChanged != null) ScoreChanged(score);
		}
	}

	public int Gears { get; private set; }

	public int Multi { get { return GameManager.Player.MeterDoubler.IsEnabled ? 2 : 1; } }

	public bool IsNewRecord { get { return score > best; } }

	public void AddGears(int n)
	{
		Gears += n;
		if(GearsChanged != null) GearsChanged(Gears);
	}

	private void Awake()
	{
		best = SaveSystem.Stats.Get("score", StatsType.Highest);
		Events.instance.AddListener<GameStateChanged>(OnGameStateChanged);
	}

	private void OnDestroy()
	{
		Events.instance.RemoveListener<GameStateChanged>(OnGameStateChanged);
	}

	private void OnGameStateChanged(GameStateChanged e)
	{
		// the player may have been moved (a new run, a teleport): count from there
		lastX = GameManager.Player.CachedTransform.position.x;
		if(e.State == GameState.Idle)
		{
			best = SaveSystem.Stats.Get("score", StatsType.Highest);
			meters = 0;
			Score = 0;
			AddGears(-Gears);
		}
		else if(e.State == GameState.Over)
		{
			Unibiller.CreditBalance("gears", Gears);
			int highest = SaveSystem.Stats.Get("score", StatsType.Highest);
			if(score > highest) SaveSystem.Stats.Add("score", score - highest, StatsType.Highest);
		}
	}

	private void Update()
	{
		float x = GameManager.Player.CachedTransform.position.x;
		if(GameManager.Instance.CurrentState == GameState.Playing) meters += (x - lastX) * Multi;
		lastX = x;
		if(meters >= 1)
		{
			Score += (int)meters;
			meters -= (int)meters;
		}
	}
}
