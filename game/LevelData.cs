/*
 * Declares serializable level descriptors and an asset that lists level element prefabs, each
 * tagged with a rarity, difficulty and size. New elements default to Common, Easy and 40.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Level 
{
    public string Name;
    public ZoneType Type;
    public bool IsMiniGame;
    public bool IsStartLevel;
    public bool IsLocked;
}

public class LevelData : ScriptableObject 
{    
    public List<LevelElement> LevelElements;
}

[Serializable]
public class LevelElement 
{
    public GameObject Prefab;
    public ItemRarity Rarity = ItemRarity.Common;
    public GameDifficulty Difficulty = GameDifficulty.Easy;
    public int Size = 40;
}
