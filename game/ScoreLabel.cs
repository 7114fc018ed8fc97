/*
 * Mirrors ScoreManager score and gear events into two labels; OnDestroy unsubscribes so the static
 * events keep no destroyed handler.
 */
using UnityEngine;

public class ScoreLabel : MonoBehaviour 
{
	#region Fields

	public UILabel Score;
	public UILabel Gears;

	#endregion
	void Start () 
	{
		ScoreManager.ScoreChanged += OnScoreChanged;
		ScoreManager.GearsChanged += OnGearsChanged;
	}

	void OnScoreChanged(int score)
	{
		Score.text = score.ToString();
	}

	void OnGearsChanged(int gears)
	{
		Gears.text = gears.ToString();
	}

	void OnDestroy()
	{
		ScoreManager.ScoreChanged -= OnScoreChanged;
		ScoreManager.GearsChanged -= OnGearsChanged;
	}

	void OnClick()
	{
		// Clicking teleports only in debug builds while the player lives.
		if (Debug.isDebugBuild && GameManager.Player.Alive)
		{
			GameManager.Instance.Teleport();
		}
	}
}
