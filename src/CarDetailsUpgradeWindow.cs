using UnityEngine;

/// <summary>
/// Lists the car's upgradable stats, one row each: upgrade for gold (a timed upgrade), or skip the
/// running timer for VIP. Row i is the stat stats[i]; its button calls "Upgrade" + i.
/// </summary>
public class CarDetailsUpgradeWindow : MonoBehaviour
{
	static readonly CarStatType[] stats = { CarStatType.HitPoints, CarStatType.Acceleration, CarStatType.MaxSpeed, CarStatType.NitroSpeed, CarStatType.NitroAmount };
	static readonly string[] statNames = { "Hit points", "Acceleration", "Max speed", "Nitro speed", "Nitro tanks" };

	public TextMesh[] rowTexts;
	public MenuButton[] rowButtons;
	public TextMesh[] rowButtonLabels;

	CarData carData;

	public void Show(CarData data){
		carData = data;
		gameObject.SetActive(true);
		Refresh();
		CancelInvoke();
		// Once a second, so the time left counts down and a finished timer is applied.
		this.InvokeRepeating(Refresh, 1F, 1F);
	}

	public void Hide(){
		bool wasActive = IsActive();
		CancelInvoke();
		gameObject.SetActive(false);
		if(wasActive)
			MenuControl.instance.carDetailsPane.UpgradeWindowHidden();
	}

	public bool IsActive(){
		return gameObject.activeSelf;
	}

	/// <summary>
	/// Applies finished upgrade timers, then shows every row again.
	/// </summary>
	public void Refresh(){
		if(carData == null || !IsActive())
			return;
		carData.Refresh(true);
		for(int i = 0; i < rowTexts.Length; i++)
			ShowRow(i, carData.GetStatData(stats[i]));
	}

	void ShowRow(int index, DataProperty prop){
		string text = statNames[index] + " " + prop.ValueString();
		if(prop.IsUpgrading()){
			text += " > " + prop.NextValueString() + "  upgrading " + Helper.SecondsToTimeString(prop.UpgradeSecondsLeft);
			rowButtonLabels[index].text = "Skip " + prop.NextSkipCost + " VIP";
		}else if(prop.HasNextLevel){
			text += " > " + prop.NextValueString() + "  " + prop.NextCost + " gold  " + Helper.SecondsToTimeString(prop.NextDelay);
			rowButtonLabels[index].text = "Upgrade";
		}else{
			text += "  MAX";
		}
		rowTexts[index].text = text;
		rowButtons[index].gameObject.SetActive(prop.IsUpgrading() || prop.HasNextLevel);
	}

	void Upgrade0(){ UpgradeOrSkip(0); }
	void Upgrade1(){ UpgradeOrSkip(1); }
	void Upgrade2(){ UpgradeOrSkip(2); }
	void Upgrade3(){ UpgradeOrSkip(3); }
	void Upgrade4(){ UpgradeOrSkip(4); }

	void UpgradeOrSkip(int index){
		DataProperty prop = carData.GetStatData(stats[index]);
		// A timer that has just run out is applied by the Refresh below, free.
		if(prop.IsUpgrading() && !prop.IsUpgradeFinishPending()){
			if(PlayerData.TrySpendingResources(Price.WithVip(prop.NextSkipCost))){
				prop.FinishUpgrade();
				if(stats[index] == CarStatType.HitPoints)
					carData.SetPlayerHPToMax();
				carData.Save();
				carData.ForceCheckAchievs();
			}else{
				PopupManager.CreatePopup(PopupType.Info, null, null, "Skip", "You don't have enough\nfunds");
			}
		}else if(!prop.IsUpgrading() && prop.HasNextLevel){
			if(PlayerData.TrySpendingResources(Price.WithGold(prop.NextCost))){
				prop.StartUpgrade();
				carData.Save();
			}else{
				PopupManager.CreatePopup(PopupType.Info, null, null, "Upgrade", "You don't have enough\nfunds");
			}
		}
		Refresh();
	}
}
