// Stand-in for the Everyplay video sharing plug-in: counts the sharing view requests. Not Everyplay's code.
using UnityEngine;

public static class Everyplay
{
	public static int SharingModalShown;

	public static void ShowSharingModal()
	{
		SharingModalShown++;
		Debug.Log("Everyplay: sharing view");
	}
}
