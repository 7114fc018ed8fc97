/*
 * An asset that holds a list of Talent entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class TalentData : ScriptableObject
{
	public List<Talent> Talents;
}
