// Stand-in for the GoKit tween plug-in: Go.to moves a transform along a path, frame by frame. Not GoKit's code.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Go
{
	private static GoRunner runner;

	public static GoTween to(Transform target, float duration, GoTweenConfig config)
	{
		// The engine may have been reset since: then a new runner object.
		if (!runner) runner = new GameObject("GoKit").AddComponent<GoRunner>();
		GoTween tween = new GoTween { target = target, duration = duration, config = config };
		runner.tweens.Add(tween);
		return tween;
	}
}

public class GoTween
{
	internal Transform target;
	internal float duration, elapsed;
	internal GoTweenConfig config;
}

public class GoTweenConfig
{
	internal GoSpline path;
	public Action<object> onCompleteHandler;

	public GoTweenConfig positionPath(GoSpline path)
	{
		this.path = path;
		return this;
	}
}

// Advances the tweens by the scaled frame time.
internal class GoRunner : MonoBehaviour
{
	internal List<GoTween> tweens = new List<GoTween>();

	private void Update()
	{
		for (int i = tweens.Count - 1; i >= 0; i--)
		{
			GoTween tween = tweens[i];
			tween.elapsed += Time.deltaTime;
			float t = Mathf.Clamp(tween.elapsed / tween.duration, 0f, 1f);
			tween.target.position = tween.config.path.getPointOnPath(t);
			if (t < 1) continue;
			tweens.RemoveAt(i);
			if (tween.config.onCompleteHandler != null) tween.config.onCompleteHandler(tween);
		}
	}
}
