// Stand-in for the Prime31 social plug-ins (Twitter, Facebook): posts are kept and printed, not sent. Not Prime31's code.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class TwitterCombo
{
	/// <summary>(status, image path) of each post.</summary>
	public static readonly List<KeyValuePair<string, string>> Posts = new List<KeyValuePair<string, string>>();
	private static bool loggedIn;

	public static void init(string consumerKey, string consumerSecret)
	{
		Debug.Log("Twitter: app " + consumerKey);
	}

	public static bool isLoggedIn()
	{
		return loggedIn;
	}

	// The stand-in's login: the user is logged in at once.
	public static void showLoginDialog()
	{
		loggedIn = true;
	}

	public static void postStatusUpdate(string status, string pathToImage)
	{
		Posts.Add(new KeyValuePair<string, string>(status, pathToImage));
		Debug.Log("Twitter: " + status + " [" + pathToImage + "]");
	}
}

public class Facebook
{
	public static Facebook instance = new Facebook();

	/// <summary>(message, image) of each post.</summary>
	public readonly List<KeyValuePair<string, byte[]>> Posts = new List<KeyValuePair<string, byte[]>>();

	public void postImage(byte[] image, string message, Action<string, object> completionHandler)
	{
		Posts.Add(new KeyValuePair<string, byte[]>(message, image));
		Debug.Log("Facebook: " + message);
		completionHandler(null, null);
	}
}
