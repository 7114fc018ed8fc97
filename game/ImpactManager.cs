/*
 * Counts finished games and, once the count reaches a threshold, plays a Unity Ads video when the
 * game returns to idle, crediting stars or gears if the video was not skipped. Show does nothing
 * until the campaigns-available callback has fired, and each shown ad resets the counter and picks
 * a new threshold.
 */
using UnityEngine;
using System.Collections.Generic;
public class ImpactManager : MonoBehaviour {

    [HideInInspector]
    public static bool _campaignsAvailable;

	/// <summary>
	/// Number of finished games needed before an ad shows; rewritten to 3 or 4 after each ad.
	/// </summary>
	public static int ShowThreesold = 3;
	
    private static string id = "GAME_ID-default";
    private static Dictionary<string,int> fg;
    
    void Awake()
    {
        UnityAds.setCampaignsAvailableDelegate(ApplifierImpactCampaignsAvailable);
        Events.instance.AddListener<GameStateChanged>(OnGameStateChanged);
        // This zone replaces the initial value and is the one Show passes to UnityAds.show.
        id = "defaultVideoAndPictureZone";
    }

    void OnDestroy()
    {
        Events.instance.RemoveListener<GameStateChanged>(OnGameStateChanged);
    }

    void OnGameStateChanged(GameStateChanged Game)
    {
        switch (Game.State)
        {
            case GameState.Over:
                SaveSystem.SavedData.Adverts.Counter ++;
            break;
            case GameState.Idle:
                if (SaveSystem.SavedData.Adverts.Counter >= ShowThreesold)
                {
                    // The completion delegate is registered just before showing, so this ad's
                    // result reaches OnVideoWatched.
                    UnityAds.setVideoCompletedDelegate(OnVideoWatched);
                    Show();
                }
            break;
        }
    }

    void OnVideoWatched(string reward, bool skipped)
    {
        if (!skipped)
        {
            // A reward key other than these two credits nothing, but the game is still saved.
            switch (reward)
            {
                case "ps1":
                    Unibiller.CreditBalance("stars", 1);
                    GameManager.GUI.Notification.Show(Localization.Get("newreward"), NotificationType.Shop);
                    if (SaveSystem.Settings.AudioEnabled)
                    {
                        GameManager.Audio.PlaySE(SoundEffect.Money, 1f);
                    }
                    break;
                case "gg1":
                    Unibiller.CreditBalance("gears", 100);
                    GameManager.GUI.Notification.Show(Localization.Get("newreward"), NotificationType.Shop);
                    if (SaveSystem.Settings.AudioEnabled)
                    {
                        GameManager.Audio.PlaySE(SoundEffect.Money, 1f);
                    }
                    break;
            }

            SaveSystem.SaveGame();
        }
    }

    public static void ApplifierImpactCampaignsAvailable()
    {
        _campaignsAvailable = true;
    }

    public static void Show(string reward = "gg1", bool noOfferScreen = true)
    {
        if (_campaignsAvailable) {
            if (UnityAds.canShowAds() && UnityAds.canShow()){
                Dictionary<string, string> options = new Dictionary<string, string>();
                if (noOfferScreen) {
                    options.Add("noOfferScreen", "true");
                } else {
                    options.Add("noOfferScreen", "false");
                }

				// Resetting here means the next ad needs a fresh run of finished games.
				SaveSystem.SavedData.Adverts.Counter = 0;
				// The integer Random.Range excludes its upper bound, giving 1 or 2, so the
				// threshold becomes 3 or 4.
				ShowThreesold = 2 + Random.Range(1, 3);
                UnityAds.show(id,reward,options);
            }
        }
   }
}
