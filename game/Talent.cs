using System;

/// <summary>
/// A talent at its CurrentLevel. Values[i] is the value of level i + 1 and Costs[i] the price of
/// reaching it, so Levels is their length.
/// </summary>
[Serializable]
public class Talent
{
	public string Id;
	public string Name;
	public string Icon;
	public int[] Values;
	public int[] Costs;
	public int CurrentLevel;

	public int Levels { get { return Values.Length; } }
	public bool IsMax { get { return CurrentLevel == Levels; } }
	/// <summary>
	/// 0 until the first level is owned.
	/// </summary>
	public int Value { get { return CurrentLevel == 0 ? 0 : Values[CurrentLevel - 1]; } }
	/// <summary>
	/// The price of the next level; 0 at the top.
	/// </summary>
	public int Cost { get { return IsMax ? 0 : Costs[CurrentLevel]; } }

	/// <summary>
	/// The next level's value as text; the current one at the top.
	/// </summary>
	public string GetNextValue()
	{
		return Values[IsMax ? CurrentLevel - 1 : CurrentLevel].ToString();
	}
}
