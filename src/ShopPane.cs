using UnityEngine;

/// <summary>
/// Lists the VIP and gold packs with their store prices; a tap starts the purchase. Its GameObject
/// must be named "PaneShop" (AdManager looks it up by name).
/// </summary>
public class ShopPane : Pane, IIntButtonReceiver
{
	static readonly StoreItemID[] items = {
		StoreItemID.VipPack1, StoreItemID.VipPack2, StoreItemID.VipPack3,
		StoreItemID.GoldPack1, StoreItemID.GoldPack2, StoreItemID.GoldPack3
	};

	public HorizontalRoller roller;
	public MenuRollerIntButton[] itemButtons;
	public TextMesh[] itemLabels;

	public override void Init(){
		roller.Init();
		for(int i = 0; i < itemButtons.Length; i++){
			itemButtons[i].receiver = this;
			itemButtons[i].id = i;
			itemButtons[i].roller = roller;
		}
		StoreManager.ItemPurchasedEvent += ItemPurchased;
		base.Init();
	}

	protected override void WillShow(){
		base.WillShow();
		Refresh();
	}

	public override void Refresh(){
		for(int i = 0; i < itemButtons.Length; i++){
			bool used = i < items.Length;
			itemButtons[i].gameObject.SetActive(used);
			if(used)
				itemLabels[i].text = items[i] + ": " + StoreManager.GetPriceStringFor(items[i]);
		}
	}

	public void ButtonPressed(int id){
		if(id < items.Length)
			StoreManager.PurchaseItem(items[id]);
	}

	void ItemPurchased(StoreItemID item, int value){
		Refresh();
	}

	public void WillDestroy(){
		StoreManager.ItemPurchasedEvent -= ItemPurchased;
	}
}
