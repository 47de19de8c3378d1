// Stand-in for the store SDK (billing is not rebuilt): the catalogue filled from the game's assets,
// currency balances kept in PlayerPrefs so they survive a restart, and a market that answers
// unpaid; only a test's own call sets Market.Paid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public abstract class VirtualItem
	{
		public readonly string Name, Description, ItemId;
		protected VirtualItem(string name, string description, string itemId) { Name = name; Description = description; ItemId = itemId; }
	}

	public class VirtualCurrency : VirtualItem
	{
		public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId) { }
		public int GetBalance() { return PlayerPrefs.GetInt(StoreInventory.BalanceKey + ItemId); }
	}

	public abstract class PurchaseType { }

	public class PurchaseWithMarket : PurchaseType
	{
		public readonly string ProductId;
		public readonly double Price;
		public PurchaseWithMarket(string productId, double price) { ProductId = productId; Price = price; }
	}

	public abstract class PurchasableVirtualItem : VirtualItem
	{
		public readonly PurchaseType PurchaseType;
		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId) { PurchaseType = purchaseType; }
	}

	public class VirtualCurrencyPack : PurchasableVirtualItem
	{
		public readonly int CurrencyAmount;
		public readonly string CurrencyItemId;
		public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchaseType)
			: base(name, description, itemId, purchaseType) { CurrencyAmount = currencyAmount; CurrencyItemId = currencyItemId; }
	}

	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseType purchaseType) : base(name, description, itemId, purchaseType) { }
	}

	public class VirtualCategory
	{
		public readonly string Name;
		public readonly List<string> ItemIds;
		public VirtualCategory(string name, List<string> itemIds) { Name = name; ItemIds = itemIds; }
	}

	public static class SoomlaStore
	{
		public static void Initialize(IStoreAssets assets)
		{
			StoreInfo.items.Clear();
			foreach (VirtualItem item in assets.GetCurrencies()) StoreInfo.items[item.ItemId] = item;
			foreach (VirtualItem item in assets.GetCurrencyPacks()) StoreInfo.items[item.ItemId] = item;
			foreach (VirtualItem item in assets.GetGoods()) StoreInfo.items[item.ItemId] = item;
		}
	}

	public static class StoreInfo
	{
		internal static readonly Dictionary<string, VirtualItem> items = new Dictionary<string, VirtualItem>();
		public static VirtualItem GetItemByItemId(string itemId) { return items[itemId]; }
	}

	public static class StoreInventory
	{
		internal const string BalanceKey = "soomla.balance.";

		// Adds to the balance; a negative amount takes away.
		public static void GiveItem(string itemId, int amount) { PlayerPrefs.SetInt(BalanceKey + itemId, PlayerPrefs.GetInt(BalanceKey + itemId) + amount); }

		// A pack bought with the market asks the market; only a paid answer gives the pack's amount.
		public static void BuyItem(string itemId)
		{
			var pack = (VirtualCurrencyPack)StoreInfo.GetItemByItemId(itemId);
			var market = (PurchaseWithMarket)pack.PurchaseType;
			if (!Market.Paid)
			{
				Console.WriteLine("market: purchase of " + market.ProductId + " was not paid");
				return;
			}
			GiveItem(pack.CurrencyItemId, pack.CurrencyAmount);
			StoreEvents.OnMarketPurchase(pack, "", new Dictionary<string, string>());
		}
	}

	public static class StoreEvents
	{
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
	}

	// The market: it answers unpaid unless a test's own call sets Paid.
	public static class Market
	{
		public static bool Paid;
	}
}
