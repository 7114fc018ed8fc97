using UnityEngine;

[System.Serializable]
public class Taunt
{
	/// <summary>
	/// Also the Animator state SetLastCostume plays for the equipped taunt.
	/// </summary>
	public string Id;
	public string Name;
	public int Cost;
	/// <summary>
	/// The preview's angles in the taunts window.
	/// </summary>
	public Vector3 Rotation;
	/// <summary>
	/// The Animator state the taunts window plays.
	/// </summary>
	public string Trigger;
}
