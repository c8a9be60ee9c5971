/*
 * Builds the car details pane under a given path: the pane component, its top bar, the car picker,
 * five stat bars, the lock overlays, the price line, the action buttons, the showcase, the new car
 * label and the upgrade window. Each helper adds one component, creates its text and button
 * children, and returns the component so Build can store it in a pane field. Buttons reach their
 * handlers by name through Button's SendMessage, so each string must match a method on the control
 * passed with it. Overlays and windows are switched off here, so they start hidden.
 */
using UnityEngine;

/// <summary>
/// The car details pane of the Menu scene with all its parts, as Unity's scene file holds it.
/// </summary>
public static class GarageScene
{
	public static CarDetailsPane Build(string path){
		CarDetailsPane pane = SceneBuilder.Add<CarDetailsPane>(path);

		// TopBar works out its own path from pane.name, so the bar lands under this pane only when
		// path is "Menu/" followed by the pane object's name, as with "Menu/PaneCarDetails".
		MenuScene.TopBar(pane, "Cars");

		pane.carPick = SceneBuilder.Obj(path + "/CarPick");
		pane.carNameDisplay = SceneBuilder.Text(path + "/CarPick/Name", "");
		// The handler names are plain strings, so renaming a method on the pane is not caught by
		// the compiler and the button stops reaching it.
		SceneBuilder.Btn<MenuButton>(path + "/CarPick/Prev", pane, "CycleCarPrevAction", "<");
		SceneBuilder.Btn<MenuButton>(path + "/CarPick/Next", pane, "CycleCarNextAction", ">");

		pane.leftPane = SceneBuilder.Obj(path + "/LeftPane");
		// Each stat bar gets a fixed name line plus an empty value text and a bar transform, which
		// the pane fills in later.
		pane.hitPointsBar = StatBar(path + "/LeftPane/HitPoints", "Hit points");
		pane.accelerationBar = StatBar(path + "/LeftPane/Acceleration", "Acceleration");
		pane.maxSpeedBar = StatBar(path + "/LeftPane/MaxSpeed", "Max speed");
		pane.nitroSpeedBar = StatBar(path + "/LeftPane/NitroSpeed", "Nitro speed");
		pane.nitroAmountBar = StatBar(path + "/LeftPane/NitroAmount", "Nitro tanks");
		// Both lock overlays are built here but left inactive, so no lock shows until the pane
		// turns one on.
		pane.lockDisplay = LockDisplay(path + "/LeftPane/Lock");

		pane.bottomBar = SceneBuilder.Obj(path + "/BottomBar");
		pane.priceDisplay = PriceLine(path + "/BottomBar/Price");
		// Obj returns the existing BottomBar object, so CarDetailsButtons goes onto the same
		// GameObject already stored in pane.bottomBar.
		pane.buttons = Buttons(path + "/BottomBar", pane);

		// The showcase object carries both a MenuButton and the MenuCarShowcase, because Btn and
		// Add resolve the same path to one object.
		pane.carShowcase = Showcase(path + "/Showcase", pane);
		pane.newCarLabel = SceneBuilder.Add<CarDetailsNewCarLabel>(path + "/NewCar");
		SceneBuilder.Text(path + "/NewCar/Label", "New car!");
		pane.upgradeWindow = UpgradeWindow(path + "/UpgradeWindow");
		return pane;
	}

	static CarStatBar StatBar(string path, string statName){
		CarStatBar bar = SceneBuilder.Add<CarStatBar>(path);
		SceneBuilder.Text(path + "/Name", statName);
		bar.valueDisplay = SceneBuilder.Text(path + "/Value", "");
		// The bar is an empty object; only its transform is kept.
		bar.bar = SceneBuilder.Obj(path + "/Bar").transform;
		return bar;
	}

	static CarDetailsLock LockDisplay(string path){
		CarDetailsLock lockDisplay = SceneBuilder.Add<CarDetailsLock>(path);
		lockDisplay.timeLock = SceneBuilder.Add<TimeLockOverlay>(path + "/Time");
		lockDisplay.timeLock.label = SceneBuilder.Text(path + "/Time/Label", "");
		lockDisplay.timeLock.display = SceneBuilder.Text(path + "/Time/Display", "");
		lockDisplay.levelLock = SceneBuilder.Add<LevelLockOverlay>(path + "/Level");
		SceneBuilder.Text(path + "/Level/Label", "Unlocks at level");
		lockDisplay.levelLock.levelDisplay = SceneBuilder.Text(path + "/Level/Display", "");
		// The labels were created first, so they stay as children and reappear when an overlay is
		// switched on.
		lockDisplay.timeLock.gameObject.SetActive(false);
		lockDisplay.levelLock.gameObject.SetActive(false);
		return lockDisplay;
	}

	static CarDetailsPrice PriceLine(string path){
		CarDetailsPrice price = SceneBuilder.Add<CarDetailsPrice>(path);
		price.labelDisplay = SceneBuilder.Text(path + "/Label", "");
		price.priceDisplay = SceneBuilder.Text(path + "/Price", "");
		price.timeDisplay = SceneBuilder.Text(path + "/Time", "");
		return price;
	}

	static CarDetailsButtons Buttons(string path, CarDetailsPane pane){
		CarDetailsButtons buttons = SceneBuilder.Add<CarDetailsButtons>(path);
		// Every button sends to the pane rather than to this buttons component, so the pane must
		// define each named handler.
		buttons.play = SceneBuilder.Btn<MenuButton>(path + "/Play", pane, "PlayAction", "Play");
		buttons.playTrial = SceneBuilder.Btn<MenuButton>(path + "/PlayTrial", pane, "PlayTrialAction", "Try it");
		buttons.upgrades = SceneBuilder.Btn<MenuButton>(path + "/Upgrades", pane, "UpgradesAction", "Upgrades");
		buttons.respray = SceneBuilder.Btn<MenuButton>(path + "/Respray", pane, "ResprayAction", "Respray");
		buttons.resprayDecal = SceneBuilder.Btn<MenuButton>(path + "/ResprayDecal", pane, "ResprayDecal", "Decal colour");
		buttons.changeDecal = SceneBuilder.Btn<MenuButton>(path + "/ChangeDecal", pane, "ChangeDecal", "Decal");
		buttons.repair = SceneBuilder.Btn<MenuButton>(path + "/Repair", pane, "RepairAction", "Repair");
		buttons.skip = SceneBuilder.Btn<MenuButton>(path + "/Skip", pane, "SkipAction", "Skip repair");
		buttons.unlock = SceneBuilder.Btn<MenuButton>(path + "/Unlock", pane, "UnlockAction", "Unlock");
		buttons.buy = SceneBuilder.Btn<MenuButton>(path + "/Buy", pane, "BuyAction", "Buy");
		buttons.buy2 = SceneBuilder.Btn<MenuButton>(path + "/Buy2", pane, "BuyAction2", "Buy in store");
		return buttons;
	}

	static MenuCarShowcase Showcase(string path, CarDetailsPane pane){
		// Tapping the car toggles showcase mode.
		SceneBuilder.Btn<MenuButton>(path, pane, "ToggleShowcaseMode", null);
		MenuCarShowcase showcase = SceneBuilder.Add<MenuCarShowcase>(path);
		showcase.car = SceneBuilder.Obj(path + "/Car").transform;
		showcase.modelDisplay = SceneBuilder.Text(path + "/Model", "");
		showcase.colorDisplay = SceneBuilder.Text(path + "/Colour", "");
		showcase.decalDisplay = SceneBuilder.Text(path + "/Decal", "");
		showcase.decalColorDisplay = SceneBuilder.Text(path + "/DecalColour", "");
		// The hint is kept as its GameObject so the showcase can show and hide it; it starts
		// hidden below.
		showcase.showcaseHint = SceneBuilder.Text(path + "/Hint", "Tap the car to go back").gameObject;
		showcase.showcaseHint.SetActive(false);
		return showcase;
	}

	static CarDetailsUpgradeWindow UpgradeWindow(string path){
		CarDetailsUpgradeWindow window = SceneBuilder.Add<CarDetailsUpgradeWindow>(path);
		SceneBuilder.Text(path + "/Title", "Upgrades");
		// The three arrays and the loop bound must stay at the same length; row i uses index i in
		// all three.
		window.rowTexts = new TextMesh[5];
		window.rowButtons = new MenuButton[5];
		window.rowButtonLabels = new TextMesh[5];
		for(int i = 0; i < 5; i++){
			// For i = 2 this gives ".../Row2", whose button sends "Upgrade2" to the window and
			// whose label sits at ".../Row2/Button/Label".
			string row = path + "/Row" + i;
			window.rowTexts[i] = SceneBuilder.Text(row, "");
			// Row buttons send to the window, not the pane, so the Upgrade0 to Upgrade4 handlers
			// must be on CarDetailsUpgradeWindow.
			window.rowButtons[i] = SceneBuilder.Btn<MenuButton>(row + "/Button", window, "Upgrade" + i, null);
			window.rowButtonLabels[i] = SceneBuilder.Text(row + "/Button/Label", "");
		}
		SceneBuilder.Btn<MenuButton>(path + "/Close", window, "Hide", "Close");
		// Deactivating the window also hides its rows and Close button, which are its children.
		window.gameObject.SetActive(false);
		return window;
	}
}
