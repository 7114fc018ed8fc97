/*
 * Shows a localized caption followed by an achievement stat, refreshed each time the object is
 * enabled.
 */
using UnityEngine;

public class StatLabel : MonoBehaviour
{
	public string LocKey;
	public string StatsName;
	public UILabel Label = null;

	private void OnEnable()
	{
		// The "#000000" format pads to at least six digits, so 42 is shown as 000042.
		Label.text = string.Format("{0}: {1}", Localization.Get(LocKey), SaveSystem.Stats.Get(StatsName, Melmetra.GearJackBH.StatsType.Achievements).ToString("#000000"));
	}
}
