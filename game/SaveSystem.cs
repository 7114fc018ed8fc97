/*
 * Holds the player's progress in static tables and moves it to and from one file. The static
 * constructor runs Load on first use. Load resets every table to a fresh player, then fills them
 * back from a DataPrefs if save.dat exists in persistentDataPath. SaveGame flattens all the tables
 * into the DataPrefs' int and string dictionaries under dotted keys and writes them, replacing the
 * file.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Melmetra.GearJackBH;
using UnityEngine;

/// <summary>
/// The player's progress. SaveGame writes all of it into one DataPrefs through DataSerializer;
/// Load (run on first use) reads it back.
/// </summary>
public static class SaveSystem
{
	public class StatsData
	{
		/// <summary>
		/// GetAll creates each table on first request, so every type reads as empty rather than
		/// missing.
		/// </summary>
		private Dictionary<StatsType, Dictionary<string, int>> stats = new Dictionary<StatsType, Dictionary<string, int>>();

		public void Add(string name, int value, StatsType type)
		{
			// Example: Add("x", 3, Current) on an empty table stores 3; a second identical call
			// stores 6.
			GetAll(type)[name] = Get(name, type) + value;
		}

		public int Get(string name, StatsType type)
		{
			int value;
			// A missing name leaves value at 0.
			GetAll(type).TryGetValue(name, out value);
			return value;
		}

		/// <summary>
		/// The live counters of that type.
		/// </summary>
		public Dictionary<string, int> GetAll(StatsType type)
		{
			Dictionary<string, int> all;
			if (!stats.TryGetValue(type, out all))
			{
				// The new table is stored before it is returned, so callers get the live
				// dictionary and their writes persist; MissionManager, for instance, clears
				// Current through it.
				all = stats[type] = new Dictionary<string, int>();
			}
			return all;
		}
	}

	public class TalentsData
	{
		/// <summary>
		/// Level by talent id.
		/// </summary>
		public Dictionary<string, int> Owned = new Dictionary<string, int>();

		public bool OwnTalent(string id)
		{
			return Owned.ContainsKey(id);
		}

		public void AddTalent(string id, int levels)
		{
			Owned[id] = levels;
		}

		/// <summary>
		/// Adds on top of GetLevel, so an id not yet owned starts from 0: improving it by 2 gives
		/// level 2. AddTalent instead sets the level outright.
		/// </summary>
		public void ImproveTalent(string id, int levels)
		{
			Owned[id] = GetLevel(id) + levels;
		}

		public int GetLevel(string id)
		{
			int level;
			Owned.TryGetValue(id, out level);
			return level;
		}
	}

	public class TauntsData
	{
		public Dictionary<string, int> Owned = new Dictionary<string, int>();
		public string CurrentEquipped;
	}

	public class ArmorsData
	{
		/// <summary>
		/// The armour id used when nothing has been loaded.
		/// </summary>
		public string CurrentEquipped = "c_default";
	}

	public class SettingsData
	{
		public bool AudioEnabled = true;
		public bool VideoRecording;
	}

	public static StatsData Stats { get; private set; }
	public static TalentsData Talents { get; private set; }
	public static TauntsData Taunts { get; private set; }
	public static ArmorsData Armors { get; private set; }
	public static SettingsData Settings { get; private set; }
	public static GameInventory Inventory { get; private set; }
	public static GameData SavedData { get; private set; }

	private static readonly char[] Dot = { '.' };

	private static string FilePath
	{
		// The path is rebuilt on each use, so it follows persistentDataPath as it stands when Load
		// or SaveGame runs; Program sets that path before SaveSystem is first touched.
		get { return Path.Combine(Application.persistentDataPath, "save.dat"); }
	}

	static SaveSystem()
	{
		// Runs once, on first access to any SaveSystem member, so the tables exist before any of
		// them is read.
		Load();
	}

	public static void SaveGame()
	{
		DataPrefs prefs = new DataPrefs();
		Dictionary<string, int> ints = prefs.IntData;
		// One block per StatsType, with keys such as "stat.Current.<name>".
		foreach (StatsType type in Enum.GetValues(typeof(StatsType)))
		{
			Put(ints, "stat." + type + ".", Stats.GetAll(type));
		}
		// Talents, taunts and inventory use the same prefix-plus-name scheme, e.g. "inv." plus
		// "keys" gives "inv.keys"; the switch in Load reads them back.
		Put(ints, "talent.", Talents.Owned);
		Put(ints, "taunt.", Taunts.Owned);
		Put(ints, "inv.", Inventory.Items);
		ints["adverts.counter"] = SavedData.Adverts.Counter;
		// Booleans are stored as 1 or 0.
		ints["settings.audio"] = Settings.AudioEnabled ? 1 : 0;
		ints["settings.video"] = Settings.VideoRecording ? 1 : 0;
		prefs.StringData["equip.taunt"] = Taunts.CurrentEquipped;
		prefs.StringData["equip.armor"] = Armors.CurrentEquipped;
		// Uses the round-trip format "o" under the invariant culture; Load parses it with
		// RoundtripKind, so the date's kind is kept.
		prefs.StringData["adverts.next"] = SavedData.Adverts.NextRewardDate.ToString("o", CultureInfo.InvariantCulture);

		// File.Create truncates any earlier save.
		using (FileStream stream = File.Create(FilePath))
		{
			new DataSerializer().Serialize(stream, prefs);
		}
	}

	/// <summary>
	/// Starts a new player, then reads the save file back when there is one.
	/// </summary>
	public static void Load()
	{
		// Every table is replaced first, so Load also resets progress when there is no file.
		Stats = new StatsData();
		Talents = new TalentsData();
		Taunts = new TauntsData();
		Armors = new ArmorsData();
		Settings = new SettingsData();
		Inventory = new GameInventory();
		SavedData = new GameData();
		if (!File.Exists(FilePath)) return;

		DataPrefs prefs;
		using (FileStream stream = File.OpenRead(FilePath))
		{
			prefs = (DataPrefs)new DataSerializer().Deserialize(stream, null, typeof(DataPrefs));
		}

		foreach (KeyValuePair<string, int> p in prefs.IntData)
		{
			// Splits at the first dot only, so "stat.Current.x" becomes "stat" and "Current.x",
			// and the stat case splits that again into "Current" and "x".
			string[] key = p.Key.Split(Dot, 2);
			// Other prefixes fall through, so the adverts, settings and equip keys are skipped
			// here and read by name below.
			switch (key[0])
			{
				case "stat":
					string[] stat = key[1].Split(Dot, 2);
					// The middle part must be a StatsType name, as SaveGame writes it.
					Stats.GetAll((StatsType)Enum.Parse(typeof(StatsType), stat[0]))[stat[1]] = p.Value;
					break;
				case "talent": Talents.Owned[key[1]] = p.Value; break;
				case "taunt": Taunts.Owned[key[1]] = p.Value; break;
				case "inv": Inventory.SetItem(key[1], p.Value); break;
			}
		}
		// SaveGame writes these three int keys and the three string keys below on every save.
		SavedData.Adverts.Counter = prefs.IntData["adverts.counter"];
		// Only a stored value of exactly 1 reads as true.
		Settings.AudioEnabled = prefs.IntData["settings.audio"] == 1;
		Settings.VideoRecording = prefs.IntData["settings.video"] == 1;
		Taunts.CurrentEquipped = prefs.StringData["equip.taunt"];
		Armors.CurrentEquipped = prefs.StringData["equip.armor"];
		SavedData.Adverts.NextRewardDate = DateTime.Parse(prefs.StringData["adverts.next"], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
	}

	private static void Put(Dictionary<string, int> ints, string prefix, Dictionary<string, int> counts)
	{
		foreach (KeyValuePair<string, int> p in counts)
		{
			ints[prefix + p.Key] = p.Value;
		}
	}
}
