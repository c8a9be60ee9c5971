using UnityEngine;

/// <summary>
/// Shows the car details actions that fit the car's state and the flow (garage or race).
/// </summary>
public class CarDetailsButtons : MonoBehaviour
{
	public MenuButton play;
	public MenuButton playTrial;
	public MenuButton upgrades;
	public MenuButton respray;
	public MenuButton resprayDecal;
	public MenuButton changeDecal;
	public MenuButton repair;
	public MenuButton skip;
	public MenuButton unlock;
	public MenuButton buy;
	public MenuButton buy2;

	public void SetForState(CarState state, string carName, bool isInGarage){
		// A damaged car can still race; only a running repair blocks the race. Any car can be
		// restyled in the garage, but only an owned car keeps the choice.
		bool owned = state == CarState.Ready || state == CarState.Repairable || state == CarState.BeingRepaired;
		bool forSale = state == CarState.Unlocked;
		play.gameObject.SetActive(!isInGarage && owned && state != CarState.BeingRepaired);
		upgrades.gameObject.SetActive(isInGarage && owned);
		respray.gameObject.SetActive(isInGarage);
		resprayDecal.gameObject.SetActive(isInGarage);
		changeDecal.gameObject.SetActive(isInGarage);
		repair.gameObject.SetActive(state == CarState.Repairable);
		skip.gameObject.SetActive(state == CarState.BeingRepaired);
		unlock.gameObject.SetActive(state == CarState.Locked);
		buy.gameObject.SetActive(forSale);
		buy2.gameObject.SetActive(forSale && HasPurchaseId(carName));
		playTrial.gameObject.SetActive(forSale && !isInGarage && !PlayerPrefs.HasKey("PlayedTial" + carName));
	}

	bool HasPurchaseId(string carName){
		CarDataManager cars = DataManager.Instance.carDataManager;
		for(int i = 0; i < cars.Count; i++){
			if(cars[i].name == carName)
				return !string.IsNullOrEmpty(cars[i].PurchaseId);
		}
		return false;
	}
}
