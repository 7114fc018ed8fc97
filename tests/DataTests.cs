/*
 * Checks the save layer whole and in pieces. Progress written by SaveSystem.SaveGame must come
 * back from SaveSystem.Load, and the one file it leaves must be readable by DataSerializer. Raw
 * streams test how that serializer treats null dictionaries, unknown fields and subclasses. Two
 * more tests cover talent value and cost per level from GameDatabase and the refill order of
 * ShuffleBag.
 */
using System;
using System.IO;
using System.Linq;
using Melmetra.GearJackBH;
using UnityEngine;

public class DataTests
{
	/// <summary>
	/// Empty subclass, used only to show that Serialize refuses any type derived from DataPrefs
	/// with an InvalidOperationException or a type derived from it.
	/// </summary>
	class MorePrefs : DataPrefs { }

	static void NewPlayer()
	{
		// The path is set before Load so Load finds no earlier save, and the later Single() relies
		// on this folder holding only the one save file.
		Application.persistentDataPath = Directory.CreateTempSubdirectory("save").FullName;
		SaveSystem.Load();
	}

	static DataPrefs Read(byte[] bytes)
	{
		return (DataPrefs)new DataSerializer().Deserialize(new MemoryStream(bytes), null, typeof(DataPrefs));
	}

	[Fact]
	public void ProgressSavedBySaveGameIsReadBackByLoad()
	{
		NewPlayer();
		DateTime next = new DateTime(2030, 5, 6, 7, 8, 9, DateTimeKind.Utc);
		// Current adds for one key sum, 2 + 3 = 5 after the reload, while Highest stays 0 because
		// only Current is written here.
		SaveSystem.Stats.Add("tricks", 2, StatsType.Current);
		SaveSystem.Stats.Add("tricks", 3, StatsType.Current);
		SaveSystem.Talents.AddTalent("t_magnet", 1);
		SaveSystem.Talents.ImproveTalent("t_magnet", 1);
		SaveSystem.Taunts.Owned.Add("Wave", 1);
		SaveSystem.Taunts.CurrentEquipped = "Wave";
		SaveSystem.Inventory.AddItem("keys", 4);
		SaveSystem.Inventory.RemoveItem("keys", 1);
		SaveSystem.SavedData.Adverts.Counter = 6;
		// A Utc value lets the test check that both the instant and its Kind survive the file.
		SaveSystem.SavedData.Adverts.NextRewardDate = next;
		SaveSystem.SaveGame();

		SaveSystem.Load();

		Assert.Equal(5, SaveSystem.Stats.Get("tricks", StatsType.Current));
		Assert.Equal(0, SaveSystem.Stats.Get("tricks", StatsType.Highest));
		Assert.Equal(2, SaveSystem.Talents.GetLevel("t_magnet"));
		Assert.Equal("Wave", SaveSystem.Taunts.CurrentEquipped);
		Assert.True(SaveSystem.Taunts.Owned.ContainsKey("Wave"));
		Assert.Equal(3, SaveSystem.Inventory.GetItem("keys"));
		Assert.Equal(6, SaveSystem.SavedData.Adverts.Counter);
		Assert.Equal(next, SaveSystem.SavedData.Adverts.NextRewardDate);
		Assert.Equal(DateTimeKind.Utc, SaveSystem.SavedData.Adverts.NextRewardDate.Kind);
		// The file is DataSerializer's format.
		string file = Directory.GetFiles(Application.persistentDataPath).Single();
		Assert.NotEmpty(Read(File.ReadAllBytes(file)).IntData);
	}

	[Fact]
	public void NullDictionaryWritesNothingAndReadsBackEmpty()
	{
		MemoryStream stream = new MemoryStream();
		new DataSerializer().Serialize(stream, new DataPrefs { IntData = null, StringData = null });

		// A null dictionary emits zero bytes, and reading those zero bytes yields empty
		// dictionaries, not nulls.
		Assert.Equal(0, stream.Length);
		DataPrefs prefs = Read(stream.ToArray());
		Assert.Empty(prefs.IntData);
		Assert.Empty(prefs.StringData);
	}

	[Fact]
	public void UnknownFieldsAreSkipped()
	{
		// Field 3 (varint 5), then an IntData entry {"a": 7} holding an unknown field 4 (varint 1).
		DataPrefs prefs = Read(new byte[] { 0x18, 0x05, 0x0A, 0x07, 0x0A, 0x01, 0x61, 0x20, 0x01, 0x10, 0x07 });

		// The unknown field inside the entry does not stop 7 landing under "a", and the top-level
		// unknown field adds no entry.
		Assert.Equal(7, prefs.IntData["a"]);
		Assert.Single(prefs.IntData);
	}

	[Fact]
	public void SubclassOfDataPrefsIsRefused()
	{
		Assert.ThrowsAny<InvalidOperationException>(() => new DataSerializer().Serialize(new MemoryStream(), new MorePrefs()));
	}

	[Fact]
	public void TalentsGiveValueAndCostPerLevelUpToTheTop()
	{
		NewPlayer();
		SaveSystem.Talents.AddTalent("t_magnet", 1);
		GameDatabase db = new GameDatabase();

		Talent none = db.Talents["t_shield"];
		Assert.Equal(0, none.Value);
		Assert.Equal(100, none.Cost);
		Assert.Equal("2", none.GetNextValue());

		Talent magnet = db.Talents["t_magnet"];
		Assert.Equal(2, magnet.Value);
		Assert.Equal(200, magnet.Cost);
		Assert.Equal("4", magnet.GetNextValue());
		Assert.False(magnet.IsMax);

		// Level 0 gives value 0 and cost 100, and level 1 gives value 2 and cost 200. At level 3
		// IsMax holds and GetNextValue repeats the value 6. RefreshTalent updates the stored entry
		// in place rather than adding a new one.
		magnet = db.RefreshTalent("t_magnet", 3);
		Assert.Same(magnet, db.Talents["t_magnet"]);
		Assert.True(magnet.IsMax);
		Assert.Equal(6, magnet.Value);
		Assert.Equal("6", magnet.GetNextValue());
	}

	[Fact]
	public void ShuffleBagGivesEveryIndexOnceBeforeFillingAgain()
	{
		ShuffleBag bag = new ShuffleBag();
		for (int i = 0; i < 4; i++) bag.Add(new Reward());

		for (int round = 0; round < 3; round++)
		{
			// Sorting hides the draw order, so any repeated or skipped index fails, and three
			// rounds show that the bag refills once it is emptied.
			int[] drawn = Enumerable.Range(0, 4).Select(i => bag.Get(1f)).OrderBy(i => i).ToArray();
			Assert.Equal(new[] { 0, 1, 2, 3 }, drawn);
		}
	}
}
