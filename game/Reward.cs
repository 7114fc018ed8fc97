/// <summary>
/// One reward table entry: its name, icon, action and value range.
/// </summary>
[System.Serializable]
public class Reward
{
	public string Name;
	public string Icon;
	public ActionType Action;
	public int MinValue;
	public int MaxValue;
}
