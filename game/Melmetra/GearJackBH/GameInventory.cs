/*
 * Keeps a count per item name. GetItem returns 0 for names never stored. AddItem adds onto that
 * count, RemoveItem adds the negated count, and SetItem overwrites it.
 */
using System.Collections.Generic;

namespace Melmetra.GearJackBH
{
	/// <summary>
	/// Counts by item name ("keys", "g_keys"); 0 when none.
	/// </summary>
	public class GameInventory
	{
		public Dictionary<string, int> Items = new Dictionary<string, int>();

		public int GetItem(string name)
		{
			int count;
			Items.TryGetValue(name, out count);
			return count;
		}

		public void AddItem(string name, int count)
		{
			// Example: with 1 key stored, RemoveItem("keys", 1) stores 0, and the entry stays in
			// Items.
			Items[name] = GetItem(name) + count;
		}

		public void RemoveItem(string name, int count)
		{
			AddItem(name, -count);
		}

		public void SetItem(string name, int count)
		{
			Items[name] = count;
		}
	}
}
