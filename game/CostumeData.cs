/*
 * A ScriptableObject asset holding the costume list, loaded by GameDatabase.
 */
using System.Collections.Generic;
using UnityEngine;

public class CostumeData : ScriptableObject
{
	public List<Costume> Costumes;
}
