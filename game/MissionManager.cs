using System.Collections.Generic;
using UnityEngine;
using Melmetra.GearJackBH;

public class MissionManager : MonoBehaviour
{
	/// <summary>
	/// Adds the finished run's stats into the lifetime totals and starts the next run from zero.
	/// </summary>
	public void CheckAchievements()
	{
		Dictionary<string, int> current = SaveSystem.Stats.GetAll(StatsType.Current);

		foreach (KeyValuePair<string, int> stat in current)
			SaveSystem.Stats.Add(stat.Key, stat.Value, StatsType.Achievements);

		current.Clear();
	}
}
