using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Plays the engine's part for one short run: builds the main scene, starts a run, sends the player
/// through two gears, a key and a trap by the engine's messages, lets the save-me countdown end, opens
/// the chest with the key, and prints what the HUD and the windows show after each step.
/// </summary>
public static class Program
{
	private static MainScene scene;

	public static void Main(string[] args)
	{
		// a new player each run, or the one whose folder is given
		Application.persistentDataPath = args.Length > 0 ? args[0] : Directory.CreateTempSubdirectory("example").FullName;
		scene = MainScene.Build();
		GameManager.Instance.RestartGame(false, 0, true);
		Run(1);
		Print("run started");

		scene.Pickup(0).SendMessage("OnTriggerEnter", scene.PlayerCollider);
		scene.Pickup(0).SendMessage("OnTriggerEnter", scene.PlayerCollider);
		Run(0.5f);
		Print("two gears picked up");

		scene.Pickup(2).SendMessage("OnTriggerEnter", scene.PlayerCollider);
		Print("key picked up");

		GameObject trap = new GameObject("Spikes");
		trap.AddComponent<BoxCollider>();
		trap.AddComponent<DeathTrigger>();
		EngineHost.Frame(0.02f);
		trap.SendMessage("OnTriggerEnter", scene.PlayerCollider);
		Run(0.1f);
		Print("hit a trap");
		for (int i = 0; i < 10 && !scene.Treasure.gameObject.activeSelf; i++)
		{
			Run(1);
			Print("save-me " + (scene.SaveMe.gameObject.activeSelf ? scene.SaveMe.SecondsLabel.text + " s" : "not open"));
		}

		// a key found in the chest opens it again
		for (int i = 0; i < 10 && scene.Treasure.gameObject.activeSelf; i++)
		{
			scene.Treasure.SendMessage("OnClick");
			Run(1);
			Print("chest opened: " + scene.Treasure.TreasureIcon.spriteName + " " + scene.Treasure.TreasureQuantity.text);
			scene.Treasure.SendMessage("OnClick");
			Run(1);
			Print("chest closed");
		}
		Console.WriteLine("score window: {0} / {1} gears / {2} / {3}", scene.ScoreWindow.Score.text, scene.ScoreWindow.Gears.text,
			scene.ScoreWindow.Multi.text, scene.ScoreWindow.Result.spriteName);
		Console.WriteLine("progress saved to " + Path.Combine(Application.persistentDataPath, "save.dat"));
	}

	private static void Run(float seconds)
	{
		for (float t = 0; t < seconds; t += 0.02f)
			EngineHost.Frame(0.02f);
	}

	private static void Print(string step)
	{
		Console.WriteLine("{0,-22} state {1,-8} HUD score {2} gears {3} | keys {4} stars {5} gears balance {6} | windows:{7}{8}{9}",
			step, GameManager.Instance.CurrentState, scene.Hud.Score.text, scene.Hud.Gears.text, SaveSystem.Inventory.GetItem("keys"),
			Unibiller.GetCurrencyBalance("stars"), Unibiller.GetCurrencyBalance("gears"),
			scene.SaveMe.gameObject.activeSelf ? " save-me" : "", scene.Treasure.gameObject.activeSelf ? " treasure" : "",
			scene.ScoreWindow.gameObject.activeSelf ? " score" : "");
	}
}
