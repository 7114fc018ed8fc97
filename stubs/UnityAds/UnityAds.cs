// Stand-in for the Unity Ads video service: campaigns are always there and a shown video is watched to the end. Not Unity Ads' code.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class UnityAds
{
	private static Action<string, bool> videoCompleted;

	public static void setCampaignsAvailableDelegate(Action campaignsAvailable)
	{
		campaignsAvailable();
	}

	public static void setVideoCompletedDelegate(Action<string, bool> completed)
	{
		videoCompleted = completed;
	}

	public static bool canShowAds()
	{
		return true;
	}

	public static bool canShow()
	{
		return true;
	}

	public static bool show(string zoneId, string rewardItemKey, Dictionary<string, string> options)
	{
		Debug.Log("UnityAds: video in " + zoneId + " for " + rewardItemKey);
		if (videoCompleted != null) videoCompleted(rewardItemKey, false);
		return true;
	}
}
