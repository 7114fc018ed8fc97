/*
 * Drives a shop panel that shows either a store item picked by id or a social reward entry, and
 * sends the buy button down one of two paths. Picking a store item clears the stored page address,
 * so a buy click starts a store purchase, guarded by a flag that the complete, cancelled and
 * failed callbacks reset. The social buttons fill in the labels and set an app link and a web
 * address, so a buy click instead opens the page, credits 200 "gears" once per title, saves and
 * raises Reward. The pause callback and the page coroutine share a flag that decides whether the
 * web page is opened after the app link.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ShopWindow : MonoBehaviour
{
	/// <summary>
	/// Raised after a social reward has been credited and saved; a null check guards the call, so
	/// having no listener is allowed.
	/// </summary>
	public static event Action Reward;
	public UILabel Title = null;
	public UILabel Description = null;
	public UILabel Cost = null;

	public GameObject BuyButton = null;
	public GameObject BaseColumn = null;
	public GameObject SelectedColumn = null;

	private PurchasableItem item = null;
	private GameObject costGameObject = null;

	/// <summary>
	/// Set when a store purchase starts and cleared by each of the three purchase callbacks, so
	/// extra buy clicks in between do nothing.
	/// </summary>
	private bool inPurchase = false;
	/// <summary>
	/// Set by any application pause; OpenPage reads it to tell whether the app link took the user
	/// away.
	/// </summary>
	private bool isAppLeft = false;

	private string app = string.Empty;
	private string url = string.Empty;

	/// <summary>
	/// The store callbacks stay subscribed for the object's whole life and are removed in
	/// OnDestroy, so the static events do not keep calling a destroyed window. The object holding
	/// the cost label is cached here so the buy paths can show or hide it.
	/// </summary>
	public void Awake()
	{
		Unibiller.onPurchaseCancelled += onCancelled;
		Unibiller.onPurchaseFailed += onFailed;
		Unibiller.onPurchaseComplete += onPurchased;
		costGameObject = Cost.parent.gameObject;
	}

	public void OnDestroy()
	{
		Unibiller.onPurchaseCancelled -= onCancelled;
		Unibiller.onPurchaseFailed -= onFailed;
		Unibiller.onPurchaseComplete -= onPurchased;
	}

	/// <summary>
	/// Each time the panel is shown it goes back to the list column and drops any pending-purchase
	/// flag.
	/// </summary>
	public void OnEnable()
	{
		NGUITools.SetActive(BaseColumn, true);
		NGUITools.SetActive(SelectedColumn, false);
		inPurchase = false;
	}

	public void OnItemSelected(string id)
	{
		// Clearing url makes OnItemBuy take the store path instead of the social path.
		url = string.Empty;

		if (enabled)
		{
			NGUITools.SetActive(BaseColumn, false);
			NGUITools.SetActive(SelectedColumn, true);
			Cost.parent.gameObject.SetActive(true);

			item = Unibiller.GetPurchasableItemById(id);
			Title.text = item.localizedTitle;
			Description.text = item.localizedDescription;
			Cost.text = item.localizedPriceString;
		}
	}

	public void OnItemBuy()
	{
		// A non-empty url means a social entry is selected. The achievement count stored under the
		// title text marks the reward as claimed: at 0 the page opens, 200 gears are credited, the
		// count becomes 1 and the game is saved; once it is above 0, later clicks do nothing.
		if (url != string.Empty)
		{
			if (SaveSystem.Stats.Get(Title.text, Melmetra.GearJackBH.StatsType.Achievements) == 0)
			{
				StartCoroutine(OpenPage(app, url));
				Unibiller.CreditBalance("gears", 200);
				SaveSystem.Stats.Add(Title.text, 1, Melmetra.GearJackBH.StatsType.Achievements);
				SaveSystem.SaveGame();
				if (Reward != null)
				{
					Reward();
				}
				costGameObject.SetActive(false);
			}
		}
		else if (!inPurchase)
		{
			inPurchase = true;
			Unibiller.initiatePurchase(item, string.Empty);
		}
	}

	/// <summary>
	/// All three purchase callbacks ignore events while the component is disabled. When it is
	/// enabled, they clear inPurchase; this one also logs an analytics event named after the item
	/// and shows a thank-you notification.
	/// </summary>
	private void onPurchased(PurchasableItem item)
	{
		if (enabled)
		{
			inPurchase = false;
			GA.API.Design.NewEvent(string.Format("player:purchase:{0}", item.name), 1f);
			GameManager.GUI.Notification.Show(Localization.Get("thanks"), NotificationType.Shop);

			if (Debug.isDebugBuild)
			{
				Debug.Log("Purchase OK: " + item.Id);
				Debug.Log(string.Format("{0} has now been purchased {1} times price was {2}.", item.name, Unibiller.GetPurchaseCount(item), item.localizedPriceString));
			}
		}
	}

	private void onCancelled(PurchasableItem item)
	{
		if (enabled)
		{
			inPurchase = false;
			GA.API.Design.NewEvent("player:purchase_cancelled", 1f);
			if (Debug.isDebugBuild)
			{
				Debug.Log("Purchase cancelled: " + item.Id);
			}
		}
	}

	private void onFailed(PurchasableItem item)
	{
		if (enabled)
		{
			inPurchase = false;
			GA.API.Design.NewEvent("player:purchase_failed", 1f);
			if (Debug.isDebugBuild)
			{
				Debug.Log("Purchase failed: " + item.Id);
			}
		}
	}

	/// <summary>
	/// Any pause call sets the flag, whatever the value of inIsPause.
	/// </summary>
	private void OnApplicationPause(bool inIsPause)
	{
		isAppLeft = true;
	}

	public void OnFacebookButton()
	{
		Title.text = "Facebook";
		Description.text = Localization.Get("like_us");
		Cost.text = "Like";

		app = "fb://profile/131103820259839";
		url = "http://www.facebook.com/Melmetra.Games/";

		OnRewardSelected();
	}

	public void OnTwitterButton()
	{
		Title.text = "Twitter";
		Description.text = Localization.Get("follow_us");
		Cost.text = "Follow";

		app = "twitter:///user?screen_name=piwotgames";
		url = "https://twitter.com/piwotgames";

		OnRewardSelected();
	}

	/// <summary>
	/// Tries the app link first and waits one second; the web page opens only if no pause was
	/// reported during that second.
	/// </summary>
	private IEnumerator OpenPage(string app, string url)
	{
		// Cleared first, so a pause from before this attempt does not count.
		isAppLeft = false;
		Application.OpenURL(app);

		yield return new WaitForSeconds(1f);

		if (isAppLeft)
		{
			// The native app took focus, so the web page is not opened.
			isAppLeft = false;
		}
		else
		{
			Application.OpenURL(url);
		}
	}

	/// <summary>
	/// Hides the cost row when the count for the current title is above 0, so a reward that was
	/// already claimed shows no price.
	/// </summary>
	private void OnRewardSelected()
	{
		if (enabled)
		{
			NGUITools.SetActive(BaseColumn, false);
			NGUITools.SetActive(SelectedColumn, true);

			if (SaveSystem.Stats.Get(Title.text, Melmetra.GearJackBH.StatsType.Achievements) > 0)
			{
				costGameObject.SetActive(false);
			}
			else
			{
				costGameObject.SetActive(true);
			}
		}
	}
}
