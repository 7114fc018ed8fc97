/*
 * Sets up a pickup from an item list, using either a fixed index or a random one, then applies the
 * item's sprite, color, scale, collider radius and idle animation. When a collider tagged Player
 * enters the trigger, it spawns the item's taken effect if one is set, applies the item's action
 * and deactivates itself. Refresh and OnCollect read the item that Start selects, so they rely on
 * Start having run first.
 */
using UnityEngine;

public class Collectable : MonoBehaviour 
{
    #region Fields
    public ItemData Collectables;
    public SpriteRenderer _Sprite;
    public int ItemType;
    public bool Randomize;
    
    private Item item;
    private Vector3 scale = Vector3.zero;
    #endregion
    
    #region Unity Methods
    public void Start() 
    {
        if (Randomize)
        {
            // The integer overload of Random.Range excludes the upper bound, so the index runs
            // from 0 to Count-1. With an empty list the index lookup that follows throws.
            ItemType = Random.Range(0, Collectables.Items.Count);
            item = Collectables.Items[ItemType];
        }
        else
        {
            item = Collectables.Items[ItemType];
        }
        
        Refresh();
    }
    
    public void OnTriggerEnter(Collider hit) 
    {
        if (hit.CompareTag("Player") == false) return;
        
        if (item.TakenEffect != null)
        {
            // The effect appears one unit to the right of the pickup's position.
            Spawner.Spawn(item.TakenEffect, transform.position + Vector3.right, Quaternion.identity);
        }
        
        OnCollect();
        gameObject.SetActive(false);
    }
    #endregion
    
    #region Public Methods
    /// <summary>
    /// Visuals are reapplied only when the sprite's name differs from the icon's name or force is
    /// true. The idle animation block below runs on every call either way.
    /// </summary>
    public void Refresh(bool force = false)
    {
        if (_Sprite.sprite.name != item.Icon.name || force)
        {
            _Sprite.sprite = item.Icon;
            _Sprite.color = item.Color;
            
            // Scale is set equally on all three axes, and only when the x scale differs from the
            // item's.
            if (transform.localScale.x != item.Scale)
            {
                scale.Set(item.Scale, item.Scale, item.Scale);
                transform.localScale = scale;
            }
            
            if (item.SetColliderScale)
            {
                SphereCollider sc = GetComponent<SphereCollider>();
                sc.radius = item.ColliderScale;
            }
        }
        
        if (item.AddIdleEffect != ItemEffect.None)
        {
            // Rotate plays the Rotate clip and Scale plays the Bounce clip. Any other effect that
            // is not None replays whatever clip is already assigned.
            Animation a = _Sprite.animation;
            if (item.AddIdleEffect == ItemEffect.Rotate)
            {
                a.clip = a.GetClip("Rotate");
            }
            else if (item.AddIdleEffect == ItemEffect.Scale)
            {
                a.clip = a.GetClip("Bounce");
            }
            a.Play();
        }
    }
    
    /// <summary>
    /// Each branch uses item.Value as the amount. An action not listed here has no effect.
    /// </summary>
    public void OnCollect()
    {        
        if (item.Action == ActionType.ChangeGears)
        {
            // While the player's gear doubler is enabled the amount doubles, so a Value of 5 adds
            // 10 gears.
            GameManager.Score.AddGears(GameManager.Player.GearDoubler.IsEnabled ? item.Value * 2 : item.Value);
            GameManager.Audio.PlaySE(SoundEffect.Item, 0.18f);
        }
        else if (item.Action == ActionType.ChangeStars)
        {
            // Stars are credited to the "stars" balance and also recorded in the stats.
            Unibiller.CreditBalance("stars", item.Value);
            GameManager.Audio.PlaySE(SoundEffect.SpecialItem, 0.25f);
            
            SaveSystem.Stats.Add("stars", item.Value, Melmetra.GearJackBH.StatsType.SpentInGame);
        }
        else if (item.Action == ActionType.ChangeKeys)
        {
            SaveSystem.Inventory.AddItem("keys", item.Value);
            
            GameManager.Audio.PlaySE(SoundEffect.SpecialItem, 0.25f);
            
            SaveSystem.Stats.Add("keys", item.Value, Melmetra.GearJackBH.StatsType.SpentInGame);
        }
        else if (item.Action == ActionType.Teleport)
        {
            // Unlike the other special items, teleporting plays no sound effect.
            GameManager.Instance.Teleport();
            
            SaveSystem.Stats.Add("rifts", item.Value, Melmetra.GearJackBH.StatsType.SpentInGame);
        }
        else if (item.Action == ActionType.Magnet)
        {
            GameManager.Audio.PlaySE(SoundEffect.SpecialItem, 0.25f);
            
            GameManager.Player.EnableMagnet();
            
            SaveSystem.Stats.Add("magnets", item.Value, Melmetra.GearJackBH.StatsType.SpentInGame);
        }
        else if (item.Action == ActionType.Shield)
        {
            GameManager.Audio.PlaySE(SoundEffect.SpecialItem, 0.25f);
            
            GameManager.Player.EnableShield();
            
            SaveSystem.Stats.Add("shields", item.Value, Melmetra.GearJackBH.StatsType.SpentInGame);
        }
        else if (item.Action == ActionType.GearDoubler)
        {
            GameManager.Audio.PlaySE(SoundEffect.SpecialItem, 0.25f);
            
            GameManager.Player.EnableGearDoubler();
            
            SaveSystem.Stats.Add("gear_doublers", item.Value, Melmetra.GearJackBH.StatsType.SpentInGame);
        }
        else if (item.Action == ActionType.MeterDoubler)
        {
            GameManager.Audio.PlaySE(SoundEffect.SpecialItem, 0.25f);
            
            GameManager.Player.EnableMeterDoubler();
            
            SaveSystem.Stats.Add("meter_doublers", item.Value, Melmetra.GearJackBH.StatsType.SpentInGame);
        }
    }
    #endregion
}
