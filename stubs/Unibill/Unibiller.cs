// Stand-in for the Unibill store plug-in: catalogue, currency balances and purchases (unpaid unless a test approves). Not Unibill's code.
using System;
using System.Collections.Generic;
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

	private static Dictionary<string, decimal> balances = new Dictionary<string, decimal>();
	private static Dictionary<string, int> purchases = new Dictionary<string, int>();
	private static Dictionary<string, PurchasableItem> items;
	private static bool approved;

	public static void CreditBalance(string currency, decimal amount)
	{
		balances[currency] = GetCurrencyBalance(currency) + amount;
	}

	// Refuses (false) when the balance is short.
	public static bool DebitBalance(string currency, decimal amount)
	{
		if (GetCurrencyBalance(currency) < amount) return false;
		balances[currency] = GetCurrencyBalance(currency) - amount;
		return true;
	}

	public static decimal GetCurrencyBalance(string currency)
	{
		return balances.GetValueOrDefault(currency);
	}

	public static PurchasableItem GetPurchasableItemById(string id)
	{
		if (items == null)
		{
			items = new Dictionary<string, PurchasableItem>();
			var options = new JsonSerializerOptions { IncludeFields = true };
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
		purchases[item.Id] = GetPurchaseCount(item) + 1;
		if (onPurchaseComplete != null) onPurchaseComplete(item);
	}

	public static int GetPurchaseCount(PurchasableItem item)
	{
		return purchases.GetValueOrDefault(item.Id);
	}
}
