using UnityEngine;

/// <summary>
/// The start screen; its buttons lead to the other panes and windows.
/// </summary>
public class MainPane : Pane
{
	void SinglePlayerAction(){
		MenuControl.instance.ShowSinglePlayer();
	}

	void GarageAction(){
		MenuControl.instance.ShowCarDetails(MenuControl.instance.chosenCar);
	}

	void ShopAction(){
		MenuControl.instance.ShowShop();
	}

	void OptionsAction(){
		MenuControl.instance.ShowOptions();
	}

	void AchievementsAction(){
		MenuControl.instance.ShowPane(PaneType.Achievements);
	}

	void GalleryAction(){
		MenuControl.instance.ShowGalleryWindow();
	}
}
