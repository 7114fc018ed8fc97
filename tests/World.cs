using System.IO;
using UnityEngine;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine world, a new player's save and store balances in their own
/// folder and the game's statics as they load, then builds the main scene.
/// </summary>
public static class World
{
	public static MainScene New()
	{
		EngineHost.Reset();
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		SaveSystem.Load();
		WindowSaveMe.CostMultiplier = 1;
		ImpactManager.ShowThreesold = 3;
		Random.seed = 1;
		return MainScene.Build();
	}
}
