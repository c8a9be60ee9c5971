using UnityEngine;

/// <summary>
/// The price line of the car details: a label, the price and, for repairs, the time it takes.
/// </summary>
public class CarDetailsPrice : MonoBehaviour
{
	public TextMesh labelDisplay;
	public TextMesh priceDisplay;
	public TextMesh timeDisplay;

	public void SetPrice(string label, Price price){
		Show(label, price);
		timeDisplay.gameObject.SetActive(false);
	}

	public void SetPriceAndTime(string label, Price price, int seconds){
		Show(label, price);
		timeDisplay.gameObject.SetActive(true);
		timeDisplay.text = Helper.SecondsToTimeString(seconds);
	}

	public void Hide(){
		gameObject.SetActive(false);
	}

	void Show(string label, Price price){
		gameObject.SetActive(true);
		labelDisplay.text = label;
		priceDisplay.text = PopupManager.PriceText(price);
	}
}
