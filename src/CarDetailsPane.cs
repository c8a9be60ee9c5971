/*
 * Shows one car's name, stat bars and 3D showcase, and sets the buttons, price and lock display
 * from the car's state: owned (new, repairing, repairable, ready, waiting on upgrades),
 * level-locked, or unlocked but not bought. LoadCarDetails stores the car, then Refresh rebuilds
 * everything and schedules DelayFinished for when the shorter running delay ends. A paid action
 * shows a confirm popup only when resources suffice, and its Confirm method spends them, changes
 * the car and refreshes. Showcase mode slides the UI out with iTween, and while it, a transition
 * or the upgrade window is active, the pane refuses to hide.
 */
using UnityEngine;
using System.Collections;

public class CarDetailsPane : Pane
{
	public CarDetailsUpgradeWindow upgradeWindow;

	CarData carData;

	public TextMesh carNameDisplay;
	public CarStatBar hitPointsBar;
	public CarStatBar accelerationBar;
	public CarStatBar maxSpeedBar;
	public CarStatBar nitroSpeedBar;
	public CarStatBar nitroAmountBar;
	
	public CarDetailsLock lockDisplay;

	/// <summary>
	/// Set only by the two-argument LoadCarDetails, so the one-argument overload keeps the previous
	/// flow; Refresh tells the buttons whether it is Garage.
	/// </summary>
	CarDetailFlow currentFlow;
	public MenuCarShowcase carShowcase;
	public CarDetailsButtons buttons;
	public CarDetailsPrice priceDisplay;

	public GameObject leftPane;
	public GameObject bottomBar;
	public GameObject carPick;

	/// <summary>
	/// Resting x of the left pane; MoveUIIn slides it here and MoveUIOut to 1.5 less.
	/// </summary>
	float initialLeftPanePosition;

	bool isInShowcaseMode;
	/// <summary>
	/// True for 0.5 s after a showcase toggle starts; it blocks further toggles and hiding until
	/// ShowcaseModeToggleFinished clears it.
	/// </summary>
	bool isInTransition;

	public CarDetailsNewCarLabel newCarLabel;
	PurchasableItem purchasableItem;

	public override void Init(){
		base.Init();
		newCarLabel.Init();
		// Computed once in Init from the pane's current x and Device.UIRange, so every later slide
		// returns to the same spot.
		initialLeftPanePosition = leftPane.transform.position.x + 1.7777778F - Device.UIRange;
	}

	public void LoadCarDetails(CarData data){
		carData = data;
		Refresh();
	}

	public void LoadCarDetails(CarData data, CarDetailFlow flow){
		carData = data;
		currentFlow = flow;
		Refresh();
	}

	public override void Refresh(){
		// The car refreshes first so the ownership, delay and unlock checks below read current
		// values.
		carData.Refresh(true);

		carNameDisplay.text = carData.displayName;
		
		//upgrade window
		if(upgradeWindow.IsActive())
			upgradeWindow.Show(carData);
		
		//showcase
		carShowcase.ShowCar(carData.model);
		// Colour, decal colour and decal come from the player's current choices for this car; the
		// Cycle methods update these same elements alone.
		carShowcase.SetColor(carData.CurrentPlayerMenuColor);
		carShowcase.SetDecalColor(carData.CurrentPlayerDecalColor);
		carShowcase.SetDecal(carData.CurrentPlayerDecal);
		RefreshStatBars();

		// Any pending DelayFinished is cancelled so at most one timer is armed, and it is set
		// again below only when a repair or upgrade delay runs.
		this.CancelInvoke(DelayFinished);
		bool isInGarage = currentFlow == CarDetailFlow.Garage;
		if(carData.isOwned){
			//****** AUTO JE VEC OTKLJUCAN
			bool hasRepairDelay = carData.HasRepairDelay();
			bool hasUpgradeDelay = carData.HasUpgradeDelay();

			// A new car opens straight into showcase mode with its label, and SetNotNew is
			// scheduled on the car after one second, so later refreshes take the other branch.
			if(carData.isNew){
				ToggleShowcaseMode(true, true);
				newCarLabel.Toggle(true);
				newCarLabel.PlayDelayed(5);
				carData.Invoke(carData.SetNotNew, 1.0F);
			}else{
				newCarLabel.Toggle(false);
			}

			// A repair delay takes precedence: the time lock shows both the repair and longest
			// upgrade delay, the price shown is the skip price, and the timer fires at the shorter
			// delay so the pane refreshes when the first one ends.
			if(hasRepairDelay){
				lockDisplay.ShowTimeLock(carData.RepairDelay, carData.LongestUpgradeDelay);
				buttons.SetForState(CarState.BeingRepaired, carData.name, isInGarage);
				priceDisplay.SetPrice("Skip repair:", carData.GetRepairSkipPrice());
				this.Invoke(DelayFinished, carData.GetShorterDelay());
			}else{
				// With no repair running, the buttons depend on whether there is something to
				// repair; an upgrade delay alone only adds a time lock with zero repair time.
				if(carData.CanRepair()){
					buttons.SetForState(CarState.Repairable, carData.name, isInGarage);
					priceDisplay.SetPriceAndTime("Repair for:", carData.GetRepairPrice(), carData.GetRepairTime());
				}else{
					priceDisplay.Hide();
					buttons.SetForState(CarState.Ready, carData.name, isInGarage);
				}

				if(hasUpgradeDelay){
					lockDisplay.Hide();
					lockDisplay.ShowTimeLock(0, carData.LongestUpgradeDelay);
					this.Invoke(DelayFinished, carData.GetShorterDelay());
				}else{
					lockDisplay.Hide();
				}
			}
		}else if(!carData.IsUnlocked){
			// A locked car whose level requirement the player meets is unlocked for free, made the
			// last chosen car, and Refresh runs again to show it in its new state.
			if(carData.CanAutoUnlock(PlayerData.Level)){
				carData.Unlock();
				DataManager.Instance.carDataManager.LastChosen = carData;
				Refresh();
			}else{
				ToggleReady(false);
				buttons.SetForState(CarState.Locked, carData.name, isInGarage);
				priceDisplay.SetPrice("Unlock for:", carData.unlockCost);
				lockDisplay.ShowLevelLock(carData.unlockLevel, carData.unlockCost);
			}
		}else{
			// Unlocked but not owned: the car has to be bought for buyCost.
			ToggleReady(false);
			buttons.SetForState(CarState.Unlocked, carData.name, isInGarage);
			priceDisplay.SetPrice("Buy for:", carData.buyCost);
			lockDisplay.Hide();
		}
	}

	void RefreshStatBars(){
		// Only the hit point bar takes a second value, the car's remaining hit points.
		hitPointsBar.SetForActual(carData.GetStatData(CarStatType.HitPoints), carData.RemainingPlayerHitpoints);
		accelerationBar.SetForActual(carData.GetStatData(CarStatType.Acceleration));
		maxSpeedBar.SetForActual(carData.GetStatData(CarStatType.MaxSpeed));
		nitroSpeedBar.SetForActual(carData.GetStatData(CarStatType.NitroSpeed));
		nitroAmountBar.SetForActual(carData.GetStatData(CarStatType.NitroAmount));
	}
	
	void ToggleReady(bool ready){
		
	}

	public void UpgradeWindowHidden(){
		Refresh();
	}
	
	void DelayFinished(){
		Refresh();
	}

	//**** AKCIJE:
	//********** REPAIR LOGIC
	public void Repair(){
		// Nothing happens when there is nothing to repair or a repair is already running.
		if(carData.HasAnythingToRepair()){
			if(!carData.HasRepairDelay()){
				//**** TRENUTNO SU LOW RESOURCES TRETIRANI KAO GRESKA
				if(PlayerData.CanSpendResources(carData.GetRepairPrice())){
					// The popup only asks; resources are spent in ConfirmRepair.
					PopupManager.CreateSpendConfirmPopup(carData.GetRepairPrice(), ConfirmRepair, null, "Repair", "Are you sure you want to repair?", "REPAIR");
				}else{
					PopupManager.CreatePopup(PopupType.Confirm, null, null, "Repair", "You don't have enough\nfunds");
				}
			}else{
				//*** TRENUTNO JE NEMOGUCE REPAROVATI AUTO JER JE ON U DELAY STANJU
			}
		}else{
			//***** TRENUTNO JE NEMOGUCE REPAROVATI AUTO JER NEMA NISTA DA JE REPAROVANO
		}
	}
	
	public void ConfirmRepair(){
		// Resources are checked again at confirm time, and the repair starts and the pane
		// refreshes only when TrySpendingResources returns true.
		if(PlayerData.TrySpendingResources(carData.GetRepairPrice())){
			carData.StartRepair();
			Refresh();
		}
	}
	
	public void SkipRepair(){
		if(PlayerData.CanSpendResources(carData.GetRepairSkipPrice())){
			PopupManager.CreateSpendConfirmPopup(carData.GetRepairSkipPrice(), ConfirmSkipRepair, null, "Repair", "Are you sure you want to skip?", "SKIP");
		}else{
			PopupManager.CreatePopup(PopupType.Info, null, null, "Repair", "You don't have enough\nfunds");
		}
	}
	
	public void ConfirmSkipRepair(){
		if(PlayerData.TrySpendingResources(carData.GetRepairSkipPrice())){
			// Paying the skip price finishes the running repair at once.
			carData.FinishRepair();
			Refresh();
		}
	}

	//*************** UNLOCK LOGIC
	public void Unlock(){
		if(PlayerData.CanSpendResources(carData.unlockCost)){
			PopupManager.CreateSpendConfirmPopup(carData.unlockCost, ConfirmUnlock, null, "Unlock", "Do you want to unlock\n"+carData.displayName+"?", "UNLOCK");
		}else{
			PopupManager.CreatePopup(PopupType.Info, null, null, "Unlock", "You don't have enough\nfunds");
		}
	}
	
	public void ConfirmUnlock(){
		// Same spend-then-change order as ConfirmRepair; if spending fails the car stays locked.
		if(PlayerData.TrySpendingResources(carData.unlockCost)){
			carData.Unlock();
			Refresh();
		}
	}

	//*************** BUY LOGIN
	public void Buy(){
		if(PlayerData.CanSpendResources(carData.buyCost)){
			PopupManager.CreateSpendConfirmPopup(carData.buyCost, ConfirmBuy, null, "Buy", "Do you want to buy\n"+carData.displayName+"?", "BUY");
		}else{
			PopupManager.CreatePopup(PopupType.Info, null, null, "Buy", "You don't have enough\nfunds");
		}
	}
	
	public void ConfirmBuy(){
		if(PlayerData.TrySpendingResources(carData.buyCost)){
			carData.Buy();
			Refresh();
		}
	}

	public void CycleColor(){
		// Only the showcase colour is updated instead of a full Refresh; CycleDecalColor and
		// CycleDecal do the same for their element.
		carData.CycleColorForward();
		//***** QUICK REFRESH COLOR ******
		carShowcase.SetColor(carData.CurrentPlayerMenuColor);
	}

	public void CycleDecalColor(){
		carData.CycledecalsColorForward();
		//***** QUICK REFRESH COLOR ******
		carShowcase.SetDecalColor(carData.CurrentPlayerDecalColor);
	}

	public void CycleDecal(){
		carData.CycleDecalsForward();
		//***** QUICK REFRESH COLOR ******
		carShowcase.SetDecal(carData.CurrentPlayerDecal);
	}
	
	void ChooseCurrentCarAndContinue(){
		// Only an owned car with no repair running goes to the race; otherwise the call does
		// nothing.
		if(carData.IsOwned && !carData.HasRepairDelay()){
			MenuControl.instance.CarPicked(carData);
		}else{
		}
	}

	public void CycleCarNextAction(){
		// While the upgrade window is open only owned cars are cycled, matching UpgradesAction,
		// which opens the window only for owned cars.
		if(upgradeWindow.IsActive()){
			MenuControl.instance.ChooseNextOwnedCar();
		}else{
			MenuControl.instance.ChooseNextCar();
		}
	}
	
	public void CycleCarPrevAction(){
		if(upgradeWindow.IsActive()){
			MenuControl.instance.ChoosePreviousOwnedCar();
		}else{
			MenuControl.instance.ChoosePreviousCar();
		}
	}

	void MoveUIIn(){
		// Each element is first snapped to its out position and then tweened in over 0.5 s, the
		// same time ShowFinished and ShowcaseModeToggleFinished wait.
		carPick.transform.SetLocalPositionY(1.5F);
		bottomBar.transform.SetLocalPositionY(-1.0F);
		leftPane.transform.SetLocalPositionX(initialLeftPanePosition - 1.5F);
		iTween.MoveTo(carPick, iTween.Hash("y", 0.6813115F, "time", 0.5F, "easetype", iTween.EaseType.easeOutBack));
		iTween.MoveTo(bottomBar, iTween.Hash("y", -0.63F, "time", 0.5F, "easetype", iTween.EaseType.easeOutBack));
		iTween.MoveTo(leftPane, iTween.Hash("x", initialLeftPanePosition, "time", 0.5F, "easetype", iTween.EaseType.easeOutBack));
	}

	void MoveUIOut(){
		// Running tweens are stopped first so an unfinished slide in does not compete with the
		// slide out.
		iTween.Stop(carPick);
		iTween.Stop(bottomBar);
		iTween.Stop(leftPane);
		iTween.MoveTo(carPick, iTween.Hash("y", 1.5F, "time", 0.5F, "easetype", iTween.EaseType.easeInBack));
		iTween.MoveTo(bottomBar, iTween.Hash("y", -1.17F, "time", 0.5F, "easetype", iTween.EaseType.easeInBack));
		iTween.MoveTo(leftPane, iTween.Hash("x", initialLeftPanePosition-1.5F, "time", 0.5F, "easetype", iTween.EaseType.easeInBack));
	}

	//***** showcase
	public void ToggleShowcaseMode(){
		ToggleShowcaseMode(!isInShowcaseMode);
	}

	void ToggleShowcaseMode(bool enable, bool newCar = false){
		// The XOR is true only when the requested state differs from the current one; e.g. in
		// showcase mode a request to enable does nothing, and any request during a transition is
		// ignored.
		if((!isInTransition) && (enable ^ isInShowcaseMode)){
			isInTransition = true;
			if(enable){
				MoveUIOut();
				carShowcase.ToggleShowcaseMode(true, 0.5F, newCar);
				isInShowcaseMode = true;
			}else{
				MoveUIIn();
				carShowcase.ToggleShowcaseMode(false, 0.5F, newCar);
				isInShowcaseMode = false;

				if(newCarLabel.IsActive()){
					newCarLabel.Toggle(false);
				}
			}
			// The transition flag clears after 0.5 s, the length of the tweens started above.
			this.Reinvoke(ShowcaseModeToggleFinished, 0.5F);
		}
	}

	void ShowcaseModeToggleFinished(){
		isInTransition = false;
	}
	//***** showcase - need the same functions for all panes to not get problmes with showcase posibility

	protected override void WillShow(){
		// An upgrade window left open is closed before the base WillShow runs.
		if(upgradeWindow.IsActive()){
			upgradeWindow.Hide();
		}
		base.WillShow();
	}

	public override void Show()
	{
		WillShow();
		this.Invoke(ShowFinished, 0.5F);
		// For a new car Refresh has already entered showcase mode, which keeps the UI out, so it
		// is not slid in here.
		if(!carData.isNew)
			MoveUIIn();
		carShowcase.Show();
	}
	
	public override void Hide()
	{
		WillHide();
		MoveUIOut();
		this.Invoke(HideFinished, 0.5F);
	}
	
	protected override void WillHide()
	{
		carShowcase.Hide();
		upgradeWindow.Hide();
		base.WillHide();
	}

	public override bool CanHide(){
		// Hiding waits until the upgrade window is closed, showcase mode is off and no toggle is
		// running; PrepareToHide closes one of these per request, the window first.
		return (!upgradeWindow.IsActive()) && (!isInShowcaseMode) && (!isInTransition);
	}

	public override void PrepareToHide ()
	{
		if(upgradeWindow.IsActive()){
			upgradeWindow.Hide();
		}else if(isInShowcaseMode){
			ToggleShowcaseMode(false);
		}
	}

	//*************** ACTIONS
	void RepairAction(){
		if(carData.IsOwned){
			Repair();
		}
	}
	
	void ResprayAction(){
		CycleColor();
	}

	void ResprayDecal(){
		CycleDecalColor();
	}

	void ChangeDecal(){
		CycleDecal();
	}

	void UpgradesAction(){
		if(carData.IsOwned){

			upgradeWindow.Show(carData);
		}
	}
	
	void PlayAction(){
		// A normal play clears the trial flag so GoRace charges the map cost.
		MenuControl.isTrial = false;
		if(carData.IsOwned){
			ChooseCurrentCarAndContinue();
		}
	}

	void PlayTrialAction(){
		// Trial play skips the ownership and repair checks, is not charged the map cost in GoRace,
		// and stores a per-car flag in PlayerPrefs under a key built from the car name.
		MenuControl.isTrial = true;
		MenuControl.instance.CarPicked(carData);
		PlayerPrefs.SetInt("PlayedTial"+carData.name, 1);
		PlayerPrefs.Save();
	}
	
	void SkipAction(){
		SkipRepair();
	}
	
	void UnlockAction(){
		Unlock();
	}
	
	void BuyAction(){
		Buy();
	}

	void BuyAction2(){
		// The store purchase starts only with a connection; otherwise an info popup explains why.
		if(Device.IsConnected()){
			StartCoroutine("InitPurchase");
		}else{
			PopupManager.CreatePopup(PopupType.Info, null, null, "Internet", "No internet connection.");
		}
	}

	/// <summary>
	/// Started through StartCoroutine by its name as a string, so a rename needs the same change in
	/// BuyAction2.
	/// </summary>
	System.Collections.IEnumerator InitPurchase(){
		purchasableItem = Unibiller.GetPurchasableItemById(carData.PurchaseId);
		while(purchasableItem == null){
			yield return null;
		}
		Unibiller.initiatePurchase(purchasableItem, string.Empty);
	}
}
