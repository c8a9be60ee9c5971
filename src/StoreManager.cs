/*
 * Handles in-app purchases through Unibill using static state. Init attaches the biller callbacks
 * and then initialises it. PurchaseItem starts a purchase only after the biller reported success
 * and while no other purchase holds the lock, and the complete, failed and restore callbacks
 * release that lock. A completed purchase arrives as a string id, which OnItemPurchased maps to a
 * StoreItemID; it then grants the reward to player or car data, refreshes menu panes and raises
 * ItemPurchasedEvent.
 */
using System;
using System.Collections.Generic;
using Unibill;
using UnityEngine;

public class StoreManager : MonoBehaviour
{

	/// <summary>
	/// Set when a purchase starts and cleared by the complete, failed and restore callbacks; while
	/// it is set, PurchaseItem ignores new requests.
	/// </summary>
	public static bool IsLocked = false;

	/// <summary>
	/// Stays false unless the biller reports SUCCESS; only then are purchases allowed.
	/// </summary>
	private static bool isReady = false;
	
	private static Dictionary<string, int> cr;

	/// <summary>
	/// Carries the item id and an amount; the purchase and restore paths send 0, and only the
	/// forced free gold path sends a real value.
	/// </summary>
	public static event Action<StoreItemID, int> ItemPurchasedEvent;

	/// <summary>
	/// Raised when the biller reports ready, whether or not it succeeded.
	/// </summary>
	public static event Action Initd;
	
	/// <summary>
	/// The handlers are attached before Initialise so the ready callback cannot be missed. Calling
	/// Init again would attach them twice, and each reward would then be granted twice.
	/// </summary>
	public static void Init()
	{
		Unibiller.onBillerReady += Initialized;
		Unibiller.onPurchaseComplete += ItemPurchaseSucceeded;
		Unibiller.onPurchaseFailed += HandleonPurchaseFailed;
		Unibiller.onPurchaseRefunded += ItemPurchaseRefunded;
		Unibiller.onTransactionsRestored += ItemPurchaseRestored;
		Unibiller.Initialise();
	}

	private static void HandleonPurchaseFailed(PurchaseFailedEvent obj)
	{
		UnibillError[] errors = Unibiller.Errors;

		for (int i = 0; i < errors.Length; i++)
		{
			UnibillError unibillError = errors[i];
		}
		// Releasing the lock lets a new purchase start.
		IsLocked = false;
	}

	private static void Initialized(UnibillState state)
	{
		// Any other state leaves purchases blocked.
		isReady = state == UnibillState.SUCCESS;
		if (Initd != null)
		{
			Initd.Invoke();
		}	
	}
	
	
	private static void ItemPurchaseSucceeded(PurchasableItem item)
	{	
		// The lock is released only after OnItemPurchased returns, so an ItemPurchasedEvent
		// handler that calls PurchaseItem is ignored.
		OnItemPurchased(item.Id);
		IsLocked = false;
	}
	
	private static void ItemPurchaseRefunded(PurchasableItem item)
	{		
	}
	
	private static void ItemPurchaseRestored(bool restored)
	{
		// Only releases the lock; this handler grants nothing.
		IsLocked = false;
	}
	
	private static void ItemPurchaseCancelled(PurchasableItem item)
	{			
		IsLocked = false;
	}
	
	private static void ItemPurchaseFailed(PurchasableItem item)
	{	UnibillError[] errors = Unibiller.Errors;
		for(int i = 0; i < errors.Length; i++)
		{
			UnibillError error = errors[i];
		}		
		IsLocked = false;
	}
	
	/// <summary>
	/// Requests made while the biller is not ready, or while a purchase is in flight, are dropped
	/// without notice; the lock is taken before the store is called.
	/// </summary>
	public static void PurchaseItem(StoreItemID itemID)
	{
		if(isReady)
		{
			if(!IsLocked)
			{
				IsLocked = true;				
				Unibiller.initiatePurchase(StoreIDToString(itemID));
			}
		}
		else
		{
		}
	}

	/// <summary>
	/// Looks the item up through the same string mapping used for purchases and returns the store's
	/// localized price text.
	/// </summary>
	public static string GetPriceStringFor(StoreItemID item)
	{
		PurchasableItem pi = Unibiller.GetPurchasableItemById(StoreIDToString(item));
		return pi.localizedPriceString;
	}
	
	/// <summary>
	/// Grants an item without billing by sending its store string through OnItemPurchased, which
	/// also raises ItemPurchasedEvent.
	/// </summary>
	public static void ForcePurchaseItem(StoreItemID itemID)
	{
		OnItemPurchased(StoreIDToString(itemID));
	}

	/// <summary>
	/// Handles only GoldPackFree: it adds actualValue to VIP, rather than the fixed gold that
	/// OnItemPurchased gives, and passes actualValue on in the event. Any other id does nothing.
	/// </summary>
	public static void ForcePurchaseItem(StoreItemID displayId, int actualValue)
	{
		switch (displayId)
		{
			case StoreItemID.GoldPackFree:
				PlayerData.AddVip(actualValue);
				if (ItemPurchasedEvent != null)
				{
					ItemPurchasedEvent(displayId, actualValue);
				}
				break;
		}
	}
	
	/// <summary>
	/// Grants by id. Packs add VIP or gold, car ids buy and refresh a car, upgrade ids fully
	/// upgrade five stats and save, and set ids unlock a game mode in the first chapter. Every case
	/// except VipPack1 and GoldPackFree also marks the player as premium.
	/// </summary>
	public static void OnItemPurchased(string id)
	{

		// Unknown strings map to None, which matches no case but still raises the event below.
		StoreItemID _id = StoreManager.StringToStoreID(id);
		switch(_id)
		{
		case StoreItemID.VipPack1:
			PlayerData.AddVip(10);
			break;
		case StoreItemID.VipPack2:
			PlayerData.AddVip(150);
			PlayerData.SetPremium();
			break;
		case StoreItemID.VipPack3:
			PlayerData.AddVip(500);
			PlayerData.SetPremium();
			break;
		case StoreItemID.GoldPack1:
			PlayerData.AddGold(250000);
			PlayerData.SetPremium();
			break;
		case StoreItemID.GoldPack2:
			PlayerData.AddGold(875000);
			PlayerData.SetPremium();
			break;
		case StoreItemID.GoldPack3:
			PlayerData.AddGold(1500000);
			PlayerData.SetPremium();
			break;
		// Store car ids map to car models as Car2 to Car5, Car3 to Car2, Car4 to Car3 and Car5 to
		// Car4; the upgrade ids from Car2Upgrade on use the same mapping.
		case StoreItemID.Car2:
			DataManager.Instance.carDataManager.FindCarByModel(CarModel.Car5).Buy();
			DataManager.Instance.carDataManager.FindCarByModel(CarModel.Car5).Refresh(true);
			// These cases dereference MenuControl.instance, so they expect it to be set.
			MenuControl.instance.carDetailsPane.Refresh();
			PlayerData.SetPremium();
			break;
		case StoreItemID.Car3:
			DataManager.Instance.carDataManager.FindCarByModel(CarModel.Car2).Buy();
			DataManager.Instance.carDataManager.FindCarByModel(CarModel.Car2).Refresh(true);
			MenuControl.instance.carDetailsPane.Refresh();
			PlayerData.SetPremium();
			break;
		case StoreItemID.Car4:
			DataManager.Instance.carDataManager.FindCarByModel(CarModel.Car3).Buy();
			DataManager.Instance.carDataManager.FindCarByModel(CarModel.Car3).Refresh(true);
			MenuControl.instance.carDetailsPane.Refresh();
			PlayerData.SetPremium();
			break;
		case StoreItemID.Car5:
			DataManager.Instance.carDataManager.FindCarByModel(CarModel.Car4).Buy();
			DataManager.Instance.carDataManager.FindCarByModel(CarModel.Car4).Refresh(true);
			MenuControl.instance.carDetailsPane.Refresh();
			PlayerData.SetPremium();
			break;
		case StoreItemID.Car1Upgrade:
			PlayerData.SetPremium();
			CarData carData = DataManager.Instance.carDataManager.FindCarByModel(CarModel.Car1);
			carData.GetStatData(CarStatType.HitPoints).FullUpgrade();
			carData.GetStatData(CarStatType.Acceleration).FullUpgrade();
			carData.GetStatData(CarStatType.MaxSpeed).FullUpgrade();
			carData.GetStatData(CarStatType.NitroSpeed).FullUpgrade();
			carData.GetStatData(CarStatType.NitroAmount).FullUpgrade();
			carData.Save(true);
			MenuControl.instance.carDetailsPane.upgradeWindow.Refresh();
			break;
		case StoreItemID.Car2Upgrade:
			PlayerData.SetPremium();
			carData = DataManager.Instance.carDataManager.FindCarByModel(CarModel.Car5);
			carData.GetStatData(CarStatType.HitPoints).FullUpgrade();
			carData.GetStatData(CarStatType.Acceleration).FullUpgrade();
			carData.GetStatData(CarStatType.MaxSpeed).FullUpgrade();
			carData.GetStatData(CarStatType.NitroSpeed).FullUpgrade();
			carData.GetStatData(CarStatType.NitroAmount).FullUpgrade();
			carData.Save(true);
			MenuControl.instance.carDetailsPane.upgradeWindow.Refresh();
			break;
		case StoreItemID.Car3Upgrade:
			PlayerData.SetPremium();
			carData = DataManager.Instance.carDataManager.FindCarByModel(CarModel.Car2);
			carData.GetStatData(CarStatType.HitPoints).FullUpgrade();
			carData.GetStatData(CarStatType.Acceleration).FullUpgrade();
			carData.GetStatData(CarStatType.MaxSpeed).FullUpgrade();
			carData.GetStatData(CarStatType.NitroSpeed).FullUpgrade();
			carData.GetStatData(CarStatType.NitroAmount).FullUpgrade();
			carData.Save(true);
			MenuControl.instance.carDetailsPane.upgradeWindow.Refresh();
			break;
		case StoreItemID.Car4Upgrade:
			PlayerData.SetPremium();
			carData = DataManager.Instance.carDataManager.FindCarByModel(CarModel.Car3);
			carData.GetStatData(CarStatType.HitPoints).FullUpgrade();
			carData.GetStatData(CarStatType.Acceleration).FullUpgrade();
			carData.GetStatData(CarStatType.MaxSpeed).FullUpgrade();
			carData.GetStatData(CarStatType.NitroSpeed).FullUpgrade();
			carData.GetStatData(CarStatType.NitroAmount).FullUpgrade();
			carData.Save(true);
			MenuControl.instance.carDetailsPane.upgradeWindow.Refresh();
			break;
		case StoreItemID.Car5Upgrade:
			PlayerData.SetPremium();
			carData = DataManager.Instance.carDataManager.FindCarByModel(CarModel.Car4);
			carData.GetStatData(CarStatType.HitPoints).FullUpgrade();
			carData.GetStatData(CarStatType.Acceleration).FullUpgrade();
			carData.GetStatData(CarStatType.MaxSpeed).FullUpgrade();
			carData.GetStatData(CarStatType.NitroSpeed).FullUpgrade();
			carData.GetStatData(CarStatType.NitroAmount).FullUpgrade();
			carData.Save(true);
			MenuControl.instance.carDetailsPane.upgradeWindow.Refresh();
			break;
		case StoreItemID.Set2:
			PlayerData.SetPremium();
			// Modes are unlocked in chapter index 0 only.
			GameModeData mode = DataManager.Instance.chapterDataManager.chapters[0].GetGameMode(GameMode.Duel);
			mode.Unlock();
			MenuControl.instance.gameModePane.Refresh();
			break;
		case StoreItemID.Set3:
			PlayerData.SetPremium();
			mode = DataManager.Instance.chapterDataManager.chapters[0].GetGameMode(GameMode.Checkpoints);
			mode.Unlock();
			MenuControl.instance.gameModePane.Refresh();
			break;
		case StoreItemID.Set4:
			PlayerData.SetPremium();
			mode = DataManager.Instance.chapterDataManager.chapters[0].GetGameMode(GameMode.Elimination);
			mode.Unlock();
			MenuControl.instance.gameModePane.Refresh();
			break;
		case StoreItemID.GoldPackFree:
			PlayerData.AddGold(2500);
			break;
		}

		// Raised for every id, matched or not, with an amount of 0.
		if (ItemPurchasedEvent != null)
		{
			ItemPurchasedEvent(_id, 0);
		}
	}
	
	/// <summary>
	/// Applies the same grants as a purchase, but only for the six VIP and gold packs; any other
	/// id, including cars, upgrades and sets, only raises the event.
	/// </summary>
	public static void OnItemRestored(string id)
	{
		StoreItemID _id = StoreManager.StringToStoreID(id);
		switch(_id)
		{
		case StoreItemID.VipPack1:
			PlayerData.AddVip(10);
			break;
		case StoreItemID.VipPack2:
			PlayerData.AddVip(150);
			PlayerData.SetPremium();
			break;
		case StoreItemID.VipPack3:
			PlayerData.AddVip(500);
			PlayerData.SetPremium();
			break;
		case StoreItemID.GoldPack1:
			PlayerData.AddGold(250000);
			PlayerData.SetPremium();
			break;
		case StoreItemID.GoldPack2:
			PlayerData.AddGold(875000);
			PlayerData.SetPremium();
			break;
		case StoreItemID.GoldPack3:
			PlayerData.AddGold(1500000);
			PlayerData.SetPremium();
			break;
		}
		
		if (ItemPurchasedEvent != null)
		{
			ItemPurchasedEvent(_id, 0);
		}
	}
	
	/// <summary>
	/// Gives store strings for the VIP, gold and free gold packs. Any other id, including None and
	/// the car, upgrade and set ids, falls to the default and gets the GoldPack1 string.
	/// </summary>
	static string StoreIDToString(StoreItemID id)
	{
		switch(id)
		{
		case StoreItemID.VipPack1:
			return "vip1";
		case StoreItemID.VipPack2:
			return "vip2";
		case StoreItemID.VipPack3:
			return "vip3";
		case StoreItemID.GoldPack1:
			return "gold1";
		case StoreItemID.GoldPack2:
			return "gold2";
		case StoreItemID.GoldPack3:
			return "gold3";
		case StoreItemID.GoldPackFree:
			return "goldfree";
		default:
			return "gold1";
		}
	}
	
	/// <summary>
	/// Compares exactly and is case-sensitive, so "VIP1" becomes None; it covers the car, upgrade
	/// and mode strings as well as the packs.
	/// </summary>
	static StoreItemID StringToStoreID(string idString)
	{
		if(idString == "vip1")
		{
			return StoreItemID.VipPack1;
		}
		else if(idString == "vip2")
		{
			return StoreItemID.VipPack2;
		}
		else if(idString == "vip3")
		{
			return StoreItemID.VipPack3;
		}
		else if(idString == "gold1")
		{
			return StoreItemID.GoldPack1;
		}
		else if(idString == "gold2")
		{
			return StoreItemID.GoldPack2;
		}
		else if(idString == "gold3")
		{
			return StoreItemID.GoldPack3;
		}
		else if (idString == "CAR2")
		{
			return StoreItemID.Car2;
		}
		else if (idString == "CAR3")
		{
			return StoreItemID.Car3;
		}
		else if (idString == "CAR4")
		{
			return StoreItemID.Car4;
		}
		else if (idString == "CAR5")
		{
			return StoreItemID.Car5;
		}
		else if (idString == "UnlockDuel")
		{
			return StoreItemID.Set2;
		}
		else if (idString == "UnlockCheckpoints")
		{
			return StoreItemID.Set3;
		}
		else if (idString == "UnlockElimination")
		{
			return StoreItemID.Set4;
		}
		else if (idString == "CAR1UPGRADE")
		{
			return StoreItemID.Car1Upgrade;
		}
		else if (idString == "CAR2UPGRADE")
		{
			return StoreItemID.Car2Upgrade;
		}
		else if (idString == "CAR3UPGRADE")
		{
			return StoreItemID.Car3Upgrade;
		}
		else if (idString == "CAR4UPGRADE")
		{
			return StoreItemID.Car4Upgrade;
		}
		else if (idString == "CAR5UPGRADE")
		{
			return StoreItemID.Car5Upgrade;
		}
		else if (idString == "goldfree")
		{
			return StoreItemID.GoldPackFree;
		}
		else
		{
			return StoreItemID.None;
		}
	}
}
