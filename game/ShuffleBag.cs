using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws reward indices without repeats: each index added comes out once before the bag is
/// filled again.
/// </summary>
public class ShuffleBag
{
	private int count;
	private List<int> bag = new List<int>();

	/// <summary>
	/// Puts the next index (the reward's place in its list) into the bag.
	/// </summary>
	public void Add(Reward reward)
	{
		bag.Add(count++);
	}

	/// <summary>
	/// Draws from the first part (1 = all) of the indices left, in the order they were added.
	/// </summary>
	public int Get(float part)
	{
		if (bag.Count == 0)
		{
			for (int i = 0; i < count; i++) bag.Add(i);
		}
		int k = Random.Range(0, System.Math.Max(1, (int)(bag.Count * part)));
		int index = bag[k];
		bag.RemoveAt(k);
		return index;
	}
}
