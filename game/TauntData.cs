/*
 * An asset that holds a list of Taunt entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class TauntData : ScriptableObject
{
	public List<Taunt> Taunts;
}
