/*
 * Defines serializable item settings and an asset that holds a list of them. GetNames returns one
 * name per item, in list order.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Item 
{
    public string Name = "New Item";
    public Sprite Icon;
    /// <summary>
    /// Collectable.Refresh applies this value equally to all three axes.
    /// </summary>
    public float Scale = 1f;
    public bool SetColliderScale;
    /// <summary>
    /// Becomes the SphereCollider radius only when SetColliderScale is true.
    /// </summary>
    public float ColliderScale = 1f;
    public ItemRarity Rarity;
    public ActionType Action;
    public Color Color = Color.white;
    public int Value = 1;
    public string Misc;
    public float Duration;
    public Vector3 EffectPower = Vector3.zero;
    public ItemEffect AddIdleEffect;
    public GameObject TakenEffect;
}

public class ItemData : ScriptableObject
{
    public List<Item> Items;
    
    public string[] GetNames()
    {
        var items = new string[Items.Count];
        for (int i = 0; i < Items.Count; i++)
        {
            items[i] = Items[i].Name;
        }
        
        return items;
    }
}
