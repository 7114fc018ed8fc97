/*
 * Lists the taunts from the game database as rows in a scroll table, and when a row raises
 * TauntButton.Selected it previews that taunt on a character mesh and switches to the detail
 * column. The selected taunt is kept in currentTaunt, which OnBuy, OnEquip and RefreshButtons all
 * read, so a row must be selected before either button acts. Buying debits gears, records
 * ownership and spend, saves, and raises TauntBuy; equipping stores the id, saves, and raises
 * TauntEquip with that id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TauntsWindow : MonoBehaviour
{
    public static Action TauntBuy;
    public static Action<string> TauntEquip;

    public GameObject TauntBtn = null;
    public UITable Table = null;

    public UILabel Title = null;
    public UILabel Cost = null;

    public SkinnedMeshRenderer Mesh = null;
    public Animator MeshAnimator = null;

    public GameObject BuyButton = null;
    public GameObject EquipButton = null;

    public UISprite Coin = null;

    public GameObject BaseColumn = null;
    public GameObject SelectedColumn = null;

    private Taunt currentTaunt = null;

    public void Start()
    {
        // Unsubscribed only in OnDestroy, so selections still reach this window while it is
        // hidden.
        TauntButton.Selected += OnTauntButtonSelected;
    }

    public void OnDestroy()
    {
        TauntButton.Selected -= OnTauntButtonSelected;
    }

    public void OnEnable()
    {
        NGUITools.SetActive(BaseColumn, true);
        NGUITools.SetActive(SelectedColumn, false);
        // The scroll view is reset on every enable, so the list reopens at its start.
        Table.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// Shows the taunt on the mesh of the currently equipped costume; when no costume matches, the
    /// previous mesh stays.
    /// </summary>
    public void OnTauntButtonSelected(string id, Taunt c)
    {
        // The equipped armor id is read each time the predicate runs, and Find returns the first
        // matching costume or null.
        Predicate<Costume> cp = delegate(Costume x)
        {
            return x.Id == SaveSystem.Armors.CurrentEquipped;
        };

        Costume costume = GameManager.DB.CostumeData.Costumes.Find(cp);

        if (costume != null)
            Mesh.sharedMesh = costume.MainMesh;

        // The rotation goes on the animator's parent, turning the whole preview to the taunt's own
        // angle.
        MeshAnimator.transform.parent.localEulerAngles = c.Rotation;

        NGUITools.SetActive(SelectedColumn, true);
        NGUITools.SetActive(BaseColumn, false);


        currentTaunt = c;

        RefreshButtons();

        Title.text = c.Name;
        // The selection must be stored before RefreshButtons, which reads currentTaunt.
        MeshAnimator.Play(c.Trigger);
    }

    public void OnBuy()
    {
        // An equal balance is enough: 120 gears buy a 120-gear taunt and leave 0.
        if (Unibiller.GetCurrencyBalance("gears") >= currentTaunt.Cost)
        {
            GameManager.Audio.PlaySE(SoundEffect.Money, 0.8f);
            GA.API.Design.NewEvent(string.Format("player:taunts:{0}", currentTaunt.Name), 1f);
            Unibiller.DebitBalance("gears", currentTaunt.Cost);
            // The spend also counts toward the gears_spent achievement stat, matching the talents
            // window.
            SaveSystem.Stats.Add("gears_spent", currentTaunt.Cost, Melmetra.GearJackBH.StatsType.Achievements);
            // Dictionary Add throws if the id is already owned; buying is only reachable while
            // RefreshButtons shows the buy button.
            SaveSystem.Taunts.Owned.Add(currentTaunt.Id, 1);
            SaveSystem.SaveGame();
            // Refreshing after the Owned entry is added swaps Buy for Equip right away.
            RefreshButtons();

            if (TauntBuy != null)
            {
                TauntBuy();
            }
        }
        else
        {
            GameManager.Audio.PlaySE(SoundEffect.Error, 0.5f);
        }
    }

    /// <summary>
    /// Owned and equipped hides both buttons, owned shows Equip, and unowned shows Buy with the
    /// price.
    /// </summary>
    public void RefreshButtons()
    {
        if (SaveSystem.Taunts.Owned.ContainsKey(currentTaunt.Id))
        {
            // An owned taunt offers Equip only when it is not already the equipped one.
            if (SaveSystem.Taunts.CurrentEquipped != currentTaunt.Id)
            {
                NGUITools.SetActive(BuyButton, false);
                NGUITools.SetActive(EquipButton, true);
            }
            else
            {
                NGUITools.SetActive(BuyButton, false);
                NGUITools.SetActive(EquipButton, false);
            }
        }
        else
        {
            NGUITools.SetActive(EquipButton, false);
            NGUITools.SetActive(BuyButton, true);
            Cost.text = currentTaunt.Cost.ToString();
        }
    }

    public void OnEquip()
    {
        // The Equip trigger plays before the equipped id changes, and it does not depend on that
        // change.
        MeshAnimator.SetTrigger("Equip");
        GameManager.Audio.PlaySE(SoundEffect.Clothes, 0.5f);

        SaveSystem.Taunts.CurrentEquipped = currentTaunt.Id;

        RefreshButtons();
        // Saving before raising TauntEquip means listeners see the new equipped id already
        // persisted.
        SaveSystem.SaveGame();

        if (TauntEquip != null)
            TauntEquip(currentTaunt.Id);
    }

    public void PopulateGrid()
    {
        List<Taunt> list = GameManager.DB.TauntData.Taunts;

        for (int i = 0; i < list.Count; i++)
        {
            GameObject go = NGUITools.AddChild(Table.gameObject, TauntBtn);
            // The format pads to four digits, so row 7 is named 0007 and row 12 is named 0012,
            // keeping name order equal to list order.
            go.name = i.ToString("000#");

            TauntButton tb = go.GetComponent<TauntButton>();
            tb.Load(list[i]);

            UISprite sprite = go.GetComponent<UISprite>();
            Transform parent = sprite.parent.parent.transform;

            sprite.leftAnchor.target = parent;
            sprite.rightAnchor.target = parent;
            // Taunt rows use narrower margins of 35 and 34 than talent rows.
            sprite.leftAnchor.absolute = 35;
            sprite.rightAnchor.absolute = -34;
        }

        Table.Reposition();
        Table.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        GC.Collect();
    }
}
