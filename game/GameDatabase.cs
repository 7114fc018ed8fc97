using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's tables from Resources: the talents at the levels SaveSystem holds, the taunts and
/// the costumes.
/// </summary>
public class GameDatabase
{
	public Dictionary<string, Talent> Talents = new Dictionary<string, Talent>();
	public TauntData TauntData = Resources.Load<TauntData>("TauntData");
	public CostumeData CostumeData = Resources.Load<CostumeData>("CostumeData");

	public GameDatabase()
	{
		foreach (Talent t in Resources.Load<TalentData>("TalentData").Talents)
		{
			Talents[t.Id] = t;
			t.CurrentLevel = SaveSystem.Talents.GetLevel(t.Id);
		}
	}

	/// <summary>
	/// Sets the stored talent to that level and returns it. The same object is kept, so the
	/// talent rows holding it show the new level as well.
	/// </summary>
	public Talent RefreshTalent(string id, int level)
	{
		Talent t = Talents[id];
		t.CurrentLevel = level;
		return t;
	}
}
