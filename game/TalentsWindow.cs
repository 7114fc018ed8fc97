/*
 * Lists talents and sells their next level for the "gears" currency. PopulateGrid creates one
 * TalentButton per talent in the database; a click reaches OnTalentButtonSelected through the
 * static action, which fills the detail labels and remembers both the talent and the button.
 * OnTalentBuy needs that selection first: it debits the cost, swaps in the talent for the next
 * level, records it in the save, updates the labels, saves and raises TalentBuy, then refreshes
 * the remembered button.
 */
using System;
using UnityEngine;

public class TalentsWindow : MonoBehaviour
{
	/// <summary>
	/// Raised after each successful purchase and save; a null check guards the call.
	/// </summary>
	public static Action TalentBuy;

	public GameObject TalentBtn = null;
	public UITable Table = null;
	
	public UISprite Sprite = null;
	public UILabel Title = null;
	public UILabel Description = null;
	public UILabel Cost = null;

	public UISprite BuyButton = null;
	public UISprite Coin = null;

	private TalentButton currentButton = null;
	private Talent currentTalent = null;

	public GameObject A = null;
	public GameObject B = null;

	/// <summary>
	/// Subscribes in Start and unsubscribes in OnDestroy, so a destroyed window is not left on the
	/// static action.
	/// </summary>
	public void Start()
	{
		TalentButton.Selected += OnTalentButtonSelected;
	}

	public void OnDestroy()
	{
		TalentButton.Selected -= OnTalentButtonSelected;
	}

	/// <summary>
	/// Reopening the window always shows B, hides A and scrolls the list back to its start.
	/// </summary>
	public void OnEnable()
	{
		B.SetActive(true);
		A.SetActive(false);
		Table.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}

	public void OnTalentButtonSelected(Talent t, TalentButton b)
	{
		B.SetActive(false);
		A.SetActive(true);
		Sprite.spriteName = t.Icon;
		Sprite.width = (int)(Sprite.GetAtlasSprite().width * 0.8f);
		Sprite.height = (int)(Sprite.GetAtlasSprite().height * 0.8f);
		
		Title.text = Localization.Get(t.Id + "_name");

		Description.text = ParseDescriptionText(t.Id, t.GetNextValue());
		
		if (!t.IsMax)
		{
			Cost.text = t.Cost.ToString();
		    Coin.enabled = true;
            // The buy button is enabled only when the talent is below max and this component is
            // enabled.
            BuyButton.GetComponent<UIButton>().isEnabled = enabled;
		}
		else
		{
			Cost.text = "MAX";	
		    Coin.enabled = false;
            BuyButton.GetComponent<UIButton>().isEnabled = false;
		}

		currentTalent = t;
		currentButton = b;
	}

	public void OnTalentBuy()
	{
		if (!currentTalent.IsMax)
		{
			if (Unibiller.GetCurrencyBalance("gears") >= currentTalent.Cost)
			{
				GameManager.Audio.PlaySE(SoundEffect.Money, 1f);
				
				// The cost is copied before the talent is replaced, so the stats below record what
				// was actually paid.
				int spent = currentTalent.Cost;
				Unibiller.DebitBalance("gears", spent);

				// The stored talent is replaced by the database entry for the next level, so Cost,
				// IsMax and GetNextValue below describe the level after this purchase.
				currentTalent = GameManager.DB.RefreshTalent(currentTalent.Id, currentTalent.CurrentLevel + 1);

				// The first purchase adds the talent at level 1; later purchases raise it by 1.
				if (!SaveSystem.Talents.OwnTalent(currentTalent.Id))
				{
					SaveSystem.Talents.AddTalent(currentTalent.Id, 1);
				}
				else
				{
					SaveSystem.Talents.ImproveTalent(currentTalent.Id, 1);
				}

				Cost.text = currentTalent.Cost.ToString();

				Description.text = ParseDescriptionText(currentTalent.Id, currentTalent.GetNextValue());

				if (currentTalent.IsMax)
				{
					Cost.text = "MAX";
				    Coin.enabled = false;
				    BuyButton.GetComponent<UIButton>().isEnabled = false;
				}

				GA.API.Design.NewEvent(string.Format("player:talent:{0}", currentTalent.Name), 1f);

				SaveSystem.Stats.Add("gears_spent", spent, Melmetra.GearJackBH.StatsType.Achievements);
				SaveSystem.SaveGame();

				if (TalentBuy != null)
				{
					TalentBuy();
				}

				currentButton.Refresh();
			}
			else
			{
				// Not enough gears only plays an error sound; nothing is debited or saved.
				GameManager.Audio.PlaySE(SoundEffect.Error, 0.5f);
			}
		}
	}

	public void PopulateGrid()
	{
		var list = GameManager.DB.Talents;
		var i = 0;
		foreach (var t in list)
		{
			var go = NGUITools.AddChild(Table.gameObject, TalentBtn);
			// The "000#" format pads the index to four digits, so 7 becomes "0007".
			go.name = i.ToString("000#");

			var tb = go.GetComponent<TalentButton>();
			tb.Load(t.Value);
			
			var sprite = go.GetComponent<UISprite>();
			var parent = sprite.parent.parent.transform;
			
			// Anchors the button's left and right edges to its grandparent's transform, inset by
			// 50 and -49.
			sprite.leftAnchor.target = parent;
			sprite.rightAnchor.target = parent;
			sprite.leftAnchor.absolute = 50;
			sprite.rightAnchor.absolute = -49;
			
			i++;
		}
		
		Table.Reposition();
		Table.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		GC.Collect();
	}

	/// <summary>
	/// Fills the "{value}" placeholder of the localized "&lt;id&gt;_desc" text.
	/// </summary>
	public string ParseDescriptionText(string id, string from)
	{
		return Localization.Get(id + "_desc").Replace("{value}", from);
	}
}
