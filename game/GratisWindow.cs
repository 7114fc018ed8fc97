/*
 * Credits one star when an unskipped "ps1" video completes: OnEnable registers the callback and
 * arms a one-shot flag, GetReward passes "ps1" to ImpactManager.Show, and the callback credits the
 * star, sets the next reward four hours ahead and saves.
 */
using UnityEngine;
using System;

public class GratisWindow : MonoBehaviour 
{
	#region Events

	public static event Action FreeStar;

	#endregion

	#region Members

	private bool canGetReward;

	#endregion

	public void OnEnable()
	{
		UnityAds.setVideoCompletedDelegate(OnVideoWatched);
		canGetReward = true;
	}

	public void OnVideoWatched(string reward, bool skipped)
	{
		if (canGetReward)
		{
			if (!skipped)
			{
				if (reward == "ps1")
				{
					Unibiller.CreditBalance("stars", 1m);

					if (SaveSystem.Settings.AudioEnabled)
					{
						GameManager.Audio.PlaySE(SoundEffect.Money);
					}

					GameManager.GUI.Notification.Show(Localization.Get("newreward"), NotificationType.Shop);

					SaveSystem.SavedData.Adverts.NextRewardDate = DateTime.UtcNow.AddHours(4);

					if (FreeStar != null)
					{
						FreeStar();
					}

					SaveSystem.SaveGame();
				}

				// Any unskipped completion disarms the flag until the next OnEnable.
				canGetReward = false;

				GameManager.GUI.OnGratisButtonCancelled();
			}
		}
	}

	public void GetReward()
	{
		ImpactManager.Show("ps1");
	}	
}
