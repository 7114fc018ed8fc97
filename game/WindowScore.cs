/*
 * Shows end-of-run results each time the panel is enabled: a record or normal heading sprite, then
 * score, gears and multiplier, followed by an achievement check and a save. The navigation buttons
 * share inputEnabled, so only the first click counts until the panel is enabled again. The social
 * buttons post localized text that includes the score.
 */
using UnityEngine;

public class WindowScore : MonoBehaviour
{
	public UILabel Score = null;
	public UILabel Gears = null;
	public UILabel Multi = null;
	public UISprite Result;

	private bool inputEnabled = true;

	void OnEnable()
	{
		inputEnabled = true;

		if (GameManager.Score.IsNewRecord)
		{
			Result.spriteName = "New-Record";
		}
		else
		{
			Result.spriteName = "Your-Result";
		}

		Score.text = GameManager.Score.Score.ToString();
		Gears.text = GameManager.Score.Gears.ToString();
		// The "x##" format writes a literal x before the number, so 3 shows as "x3".
		Multi.text = GameManager.Score.Multi.ToString("x##");

		GameManager.Missions.CheckAchievements();
		SaveSystem.SaveGame();
    }

	public void OnHomeButton()
	{
		if (inputEnabled)
		{
			inputEnabled = false;
			GameManager.GUI.HideScorePanel();
			// Home and restart differ only in the last argument passed to RestartGame.
			GameManager.Instance.RestartGame(false, 0.5f, false);
		}
	}

	public void OnRestartButton()
	{
		if (inputEnabled)
		{
			inputEnabled = false;
			GameManager.GUI.HideScorePanel();
			GameManager.Instance.RestartGame(false, 0.5f, true);
		}
	}

	public void OnShopButton()
	{
		if (inputEnabled)
		{
			inputEnabled = false;
			GameManager.GUI.OnShopButtonClicked();
		}
	}

    public void OnReplayButtonClick()
    {
        // The sharing dialog opens only when video recording is turned on in the settings.
        if (SaveSystem.Settings.VideoRecording)
        {
            Everyplay.ShowSharingModal();
        }
    }

    public void OnTwitterButtonClick()
    {
        GameManager.Social.PostOnTwitter(PostText());
    }

    public void OnFacebookButtonClick()
    {
        GameManager.Social.PostOnFacebook(PostText(), "http://piwotgames.example/games/2-Gear-Jack-Black-Hole");
    }

    private string PostText()
    {
        // Chooses the record or normal text, then puts the score in its "{value}" placeholder.
        string defaultText = GameManager.Score.IsNewRecord ? Localization.Get("social_record") : Localization.Get("social_normal");
        defaultText = defaultText.Replace("{value}", GameManager.Score.Score.ToString());
        return defaultText;
    }
}
