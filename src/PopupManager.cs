/*
 * Spawns a popup from the prefab under the menu. Spawn stores both actions and points each button
 * at its handler by method name, and then the public creators set the price line and the confirm
 * label. Either button closes the popup first and then runs its stored action, if there is one.
 */
using System;
using UnityEngine;

/// <summary>
/// A popup spawned from "Prefabs/Popup" under the menu: title, message and, for spending, a price.
/// Either button runs its action (if any) and closes the popup.
/// </summary>
public class PopupManager : MonoBehaviour
{
	const string prefabPath = "Prefabs/Popup";

	public TextMesh titleDisplay;
	public TextMesh messageDisplay;
	public TextMesh priceDisplay;
	public MenuButton confirmButton;
	public TextMesh confirmLabel;
	public MenuButton cancelButton;

	Action onConfirm;
	Action onCancel;

	public static void CreatePopup(PopupType type, Action onConfirm, Action onCancel, string title, string message){
		PopupManager popup = Spawn(onConfirm, onCancel, title, message);
		// An info popup shows no price, and its cancel button appears only when a cancel action is
		// given.
		popup.priceDisplay.gameObject.SetActive(false);
		popup.confirmLabel.text = "OK";
		popup.cancelButton.gameObject.SetActive(onCancel != null);
	}

	// Only asks; the confirm action spends the price itself.
	public static void CreateSpendConfirmPopup(Price price, Action onConfirm, Action onCancel, string title, string message, string confirmLabel){
		PopupManager popup = Spawn(onConfirm, onCancel, title, message);
		popup.priceDisplay.text = PriceText(price);
		popup.confirmLabel.text = confirmLabel;
	}

	static PopupManager Spawn(Action onConfirm, Action onCancel, string title, string message){
		PopupManager popup = CreationHelper.SpawnLocal<PopupManager>(prefabPath, MenuControl.instance.transform);
		popup.gameObject.name = "Popup";
		popup.onConfirm = onConfirm;
		popup.onCancel = onCancel;
		popup.titleDisplay.text = title;
		popup.messageDisplay.text = message;
		popup.confirmButton.control = popup;
		// MenuButton calls these handlers by name, so renaming ConfirmAction or CancelAction stops
		// the buttons from reaching them.
		popup.confirmButton.methodToCall = "ConfirmAction";
		popup.cancelButton.control = popup;
		popup.cancelButton.methodToCall = "CancelAction";
		return popup;
	}

	public static string PriceText(Price price){
		if(price == null || price.HasNoPrices())
			return "Free";
		// For example, 50 gold and 2 VIP gives "50 gold + 2 VIP", and a null price counts as free.
		if(price.gold > 0 && price.vip > 0)
			return price.gold + " gold + " + price.vip + " VIP";
		if(price.gold > 0)
			return price.gold + " gold";
		return price.vip + " VIP";
	}

	void ConfirmAction(){
		Close(onConfirm);
	}

	void CancelAction(){
		Close(onCancel);
	}

	void Close(Action action){
		// Destroy takes effect only at the end of the frame, so deactivating here hides the popup
		// before the action runs.
		gameObject.SetActive(false);
		Destroy(gameObject);
		if(action != null)
			action();
	}
}
