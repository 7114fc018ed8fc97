// Stand-in for the Unibill store plug-in: catalogue, currency balances and purchases (unpaid unless a test approves), the balances and purchase counts kept on the device. Not Unibill's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

public class PurchasableItem
{
	public string Id, name, localizedTitle, localizedDescription, localizedPriceString;
	internal string currency;
	internal decimal amount;
}

public static class Unibiller
{
	public static event Action<PurchasableItem> onPurchaseComplete, onPurchaseCancelled, onPurchaseFailed;

	private class Entry
	{
		public string Id, Title, Description, Price, Currency;
		public decimal Amount;
	}

	// What the device keeps: balances and purchase counts.
	private class Kept
	{
		public Dictionary<string, decimal> Balances = new Dictionary<string, decimal>();
		public Dictionary<string, int> Purchases = new Dictionary<string, int>();
	}

	private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
	private static Kept kept;
	private static string keptFile;
	private static Dictionary<string, PurchasableItem> items;
	private static bool approved;

	// Read from store.json when first needed for the current data folder; a new folder starts at zero.
	private static Kept Device
	{
		get
		{
			string file = Path.Combine(Application.persistentDataPath, "store.json");
			if (file != keptFile)
			{
				keptFile = file;
				kept = File.Exists(file) ? JsonSerializer.Deserialize<Kept>(File.ReadAllText(file), options) : new Kept();
			}
			return kept;
		}
	}

	private static void Write()
	{
		File.WriteAllText(keptFile, JsonSerializer.Serialize(kept, options));
	}

	public static void CreditBalance(string currency, decimal amount)
	{
		Device.Balances[currency] = GetCurrencyBalance(currency) + amount;
		Write();
	}

	// Refuses (false) when the balance is short.
	public static bool DebitBalance(string currency, decimal amount)
	{
		if (GetCurrencyBalance(currency) < amount) return false;
		Device.Balances[currency] = GetCurrencyBalance(currency) - amount;
		Write();
		return true;
	}

	public static decimal GetCurrencyBalance(string currency)
	{
		return Device.Balances.GetValueOrDefault(currency);
	}

	public static PurchasableItem GetPurchasableItemById(string id)
	{
		if (items == null)
		{
			items = new Dictionary<string, PurchasableItem>();
			foreach (Entry e in JsonSerializer.Deserialize<List<Entry>>(Resources.Load<TextAsset>("UnibillInventory").text, options))
				items[e.Id] = new PurchasableItem { Id = e.Id, name = e.Title, localizedTitle = e.Title, localizedDescription = e.Description,
					localizedPriceString = e.Price, currency = e.Currency, amount = e.Amount };
		}
		return items.GetValueOrDefault(id);
	}

	/// <summary>Only a test calls this: the next purchase goes through.</summary>
	public static void ApproveNextPurchase()
	{
		approved = true;
	}

	public static void initiatePurchase(string id, string payload)
	{
		initiatePurchase(GetPurchasableItemById(id), payload);
	}

	// Nobody pays here, so a purchase fails unless a test approved it.
	public static void initiatePurchase(PurchasableItem item, string payload)
	{
		if (!approved)
		{
			if (onPurchaseFailed != null) onPurchaseFailed(item);
			return;
		}
		approved = false;
		if (item.currency != null) CreditBalance(item.currency, item.amount);
		Device.Purchases[item.Id] = GetPurchaseCount(item) + 1;
		Write();
		if (onPurchaseComplete != null) onPurchaseComplete(item);
	}

	public static int GetPurchaseCount(PurchasableItem item)
	{
		return Device.Purchases.GetValueOrDefault(item.Id);
	}
}
