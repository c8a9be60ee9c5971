// Stand-in for the Unibill in-app billing plug-in: Initialise lists the game's store ids with fixed
// local prices, and no store is reachable, so every purchase fails unless a test called
// Unibiller.CompleteNextPurchase() first (then that one purchase completes).
using System;
using System.Collections.Generic;
using Unibill;

public static class Unibiller
{
	public static event Action<UnibillState> onBillerReady;
	public static event Action<PurchasableItem> onPurchaseComplete;
	public static event Action<PurchaseFailedEvent> onPurchaseFailed;
	public static event Action<PurchasableItem> onPurchaseRefunded;
	public static event Action<bool> onTransactionsRestored;

	static readonly string[] ids = { "vip1", "vip2", "vip3", "gold1", "gold2", "gold3", "goldfree", "CAR2", "CAR3", "CAR4", "CAR5",
		"CAR1UPGRADE", "CAR2UPGRADE", "CAR3UPGRADE", "CAR4UPGRADE", "CAR5UPGRADE", "UnlockDuel", "UnlockCheckpoints", "UnlockElimination" };
	static readonly string[] prices = { "$0.99", "$4.99", "$9.99", "$1.99", "$5.99", "$11.99", "$0.00", "$2.99", "$3.99", "$4.49", "$6.99",
		"$1.49", "$1.79", "$2.29", "$2.49", "$2.79", "$0.79", "$1.29", "$1.69" };

	static List<PurchasableItem> items = new List<PurchasableItem>();
	static bool completeNext;

	/// <summary>
	/// This stub always returns an empty array, whereas Unibill lists here the errors it found
	/// while initialising.
	/// </summary>
	public static UnibillError[] Errors {
		get { return new UnibillError[0]; }
	}

	public static void Initialise(){
		items.Clear();
		for(int i = 0; i < ids.Length; i++){
			items.Add(new PurchasableItem(ids[i], prices[i]));
		}
		// This stub raises onBillerReady with SUCCESS before Initialise returns, whereas Unibill
		// raises it only once the platform store has answered and can report a failed state.
		if(onBillerReady != null) onBillerReady(UnibillState.SUCCESS);
	}

	public static PurchasableItem GetPurchasableItemById(string id){
		foreach(PurchasableItem item in items){
			if(item.Id == id){
				return item;
			}
		}
		return null;
	}

	public static void initiatePurchase(string id, string developerPayload = ""){
		initiatePurchase(GetPurchasableItemById(id), developerPayload);
	}

	public static void initiatePurchase(PurchasableItem item, string developerPayload){
		if(item != null && completeNext){
			completeNext = false;
			if(onPurchaseComplete != null) onPurchaseComplete(item);
		}else{
			if(onPurchaseFailed != null) onPurchaseFailed(new PurchaseFailedEvent());
		}
	}

	public static void CompleteNextPurchase(){
		completeNext = true;
	}
}

public class PurchasableItem
{
	public PurchasableItem(string id, string localizedPriceString){
		Id = id;
		this.localizedPriceString = localizedPriceString;
	}

	public string Id { get; private set; }
	public string localizedPriceString { get; private set; }
}

public enum UnibillState
{
	SUCCESS
}

namespace Unibill
{
	public enum UnibillError
	{
	}

	public class PurchaseFailedEvent
	{
	}
}
