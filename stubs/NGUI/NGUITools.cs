// Stand-in for the NGUI interface plug-in: NGUITools helpers and Localization. Not NGUI's code.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.layer = parent.layer;
		return go;
	}

	public static void SetActive(GameObject go, bool state)
	{
		go.SetActive(state);
	}
}

public static class Localization
{
	private static Dictionary<string, string> texts;

	// Texts from Resources/Localization.txt, lines "key=text"; a missing key gives the key itself.
	public static string Get(string key)
	{
		if (texts == null)
		{
			texts = new Dictionary<string, string>();
			TextAsset file = Resources.Load<TextAsset>("Localization");
			if (file)
				foreach (string line in file.text.Split('\n'))
				{
					int i = line.IndexOf('=');
					if (i > 0) texts[line.Substring(0, i)] = line.Substring(i + 1).TrimEnd('\r');
				}
		}
		string text;
		return texts.TryGetValue(key, out text) ? text : key;
	}
}
