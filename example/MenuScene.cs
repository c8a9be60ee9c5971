/*
 * Builds the Menu scene by adding MenuControl to the root "Menu" and storing each pane, the player
 * info bar, the exit, gallery and level up windows, and the music controller in its fields. Most
 * panes go through AddPane, which places the pane under "Menu" and sets its type and bottom bar
 * flag; the car details pane is built by GarageScene and gets the same settings from SetPane.
 * TopBar finds its pane's object from the pane's name, so every pane must sit directly under
 * "Menu". Buttons are wired by handler name, and lists of buttons come from ListButtons, sized by
 * the label array passed in.
 */
using UnityEngine;

/// <summary>
/// The "Menu" scene as Unity's scene file holds it: MenuControl on the root "Menu", every pane as a
/// child with its buttons, the player info bar, the windows and the music.
/// </summary>
public static class MenuScene
{
	public static void Build(){
		MenuControl menu = SceneBuilder.Add<MenuControl>("Menu");

		// Each builder returns its pane so MenuControl holds a reference to every pane; the order
		// only decides the order of children under "Menu".
		menu.mainPane = BuildMainPane();
		menu.chapterPane = BuildChapterPane();
		menu.gameModePane = BuildGameModePane();
		menu.mapPane = BuildMapPane(menu);
		// This pane is not built through AddPane, so SetPane is called on it here to give it its
		// type and a bottom bar like the other panes.
		menu.carDetailsPane = GarageScene.Build("Menu/PaneCarDetails");
		SetPane(menu.carDetailsPane, PaneType.CarDetails, true);
		menu.resultsPane = BuildResultsPane();
		menu.mapRewardsPane = BuildMapRewardsPane();
		menu.shopPane = BuildShopPane();
		menu.optionsPane = BuildOptionsPane();
		menu.achievPane = BuildAchievementsPane();

		// The three texts start empty and are stored on the bar to be filled at run time.
		PlayerInfoBar bar = SceneBuilder.Add<PlayerInfoBar>("Menu/PlayerInfoBar");
		bar.goldDisplay = SceneBuilder.Text("Menu/PlayerInfoBar/Gold", "");
		bar.vipDisplay = SceneBuilder.Text("Menu/PlayerInfoBar/Vip", "");
		bar.levelDisplay = SceneBuilder.Text("Menu/PlayerInfoBar/Level", "");
		menu.playerInfoBar = bar;

		menu.exitWindow = SceneBuilder.Add<Window>("Menu/ExitWindow");
		SceneBuilder.Text("Menu/ExitWindow/Text", "Do you want to quit?");
		// Quit goes to MenuControl, while Cancel goes to the window's own Hide.
		SceneBuilder.Btn<MenuButton>("Menu/ExitWindow/Quit", menu, "QuitAction", "Quit");
		SceneBuilder.Btn<MenuButton>("Menu/ExitWindow/Cancel", menu.exitWindow, "Hide", "Cancel");
		// Both windows are built and then deactivated, so they start hidden.
		menu.exitWindow.gameObject.SetActive(false);

		menu.galleryWindow = SceneBuilder.Add<Window>("Menu/GalleryWindow");
		SceneBuilder.Text("Menu/GalleryWindow/Text", "Gallery");
		SceneBuilder.Btn<MenuButton>("Menu/GalleryWindow/Close", menu.galleryWindow, "Hide", "Close");
		menu.galleryWindow.gameObject.SetActive(false);

		LevelUpWindow levelUp = SceneBuilder.Add<LevelUpWindow>("Menu/LevelUpWindow");
		SceneBuilder.Text("Menu/LevelUpWindow/Title", "Level up!");
		levelUp.levelDisplay = SceneBuilder.Text("Menu/LevelUpWindow/Level", "");
		SceneBuilder.Btn<MenuButton>("Menu/LevelUpWindow/OK", levelUp, "OkAction", "OK");
		// The level up window is not deactivated here.
		menu.levelUpWindow = levelUp;

		MusicController music = SceneBuilder.Add<MusicController>("Menu/Music");
		music.source = SceneBuilder.Add<AudioSource>("Menu/Music");
		music.musicClips = new AudioClip[] { new AudioClip("MenuMusic1", 3), new AudioClip("MenuMusic2", 4) };
		// The playlist holds indices into musicClips; both 0 and 1 are valid for the two clips,
		// and a clip added to musicClips is not played until its index is added here.
		music.playlist = new int[] { 0, 1 };
		menu.musicController = music;
	}

	/// <summary>
	/// Sets the two fields every pane carries: its type and whether it shows the bottom bar.
	/// </summary>
	static void SetPane(Pane pane, PaneType type, bool hasBottomBar){
		pane.type = type;
		pane.hasBottomBar = hasBottomBar;
	}

	/// <summary>
	/// The pane object is always a direct child of "Menu", which TopBar relies on to find it by
	/// name.
	/// </summary>
	static T AddPane<T>(string name, PaneType type, bool hasBottomBar) where T : Pane {
		T pane = SceneBuilder.Add<T>("Menu/" + name);
		SetPane(pane, type, hasBottomBar);
		return pane;
	}

	/// <summary>
	/// The path comes from pane.name, so for a pane on "Menu/PaneShop" the bar is built at
	/// "Menu/PaneShop/TopBar"; Back and Options send to the top bar component, not to the pane.
	/// </summary>
	public static void TopBar(Pane pane, string title){
		string path = "Menu/" + pane.name + "/TopBar";
		MenuDefaultTopBar topBar = SceneBuilder.Add<MenuDefaultTopBar>(path);
		SceneBuilder.Text(path + "/Title", title);
		SceneBuilder.Btn<MenuButton>(path + "/Back", topBar, "BackAction", "Back");
		SceneBuilder.Btn<MenuButton>(path + "/Options", topBar, "OptionsAction", "Options");
	}

	static MainPane BuildMainPane(){
		MainPane pane = AddPane<MainPane>("PaneMain", PaneType.Main, true);
		SceneBuilder.Btn<MenuButton>("Menu/PaneMain/SinglePlayer", pane, "SinglePlayerAction", "Single player");
		SceneBuilder.Btn<MenuButton>("Menu/PaneMain/Garage", pane, "GarageAction", "Garage");
		SceneBuilder.Btn<MenuButton>("Menu/PaneMain/Shop", pane, "ShopAction", "Shop");
		SceneBuilder.Btn<MenuButton>("Menu/PaneMain/Options", pane, "OptionsAction", "Options");
		// Btn accepts AchievementsButton because Btn requires a type derived from Button; its
		// material is built from a shader looked up by name.
		AchievementsButton achievements = SceneBuilder.Btn<AchievementsButton>("Menu/PaneMain/Achievements", pane, "AchievementsAction", "Achievements");
		achievements.mat = new Material(Shader.Find("Sprites/AchievementsGlow"));
		SceneBuilder.Btn<MenuButton>("Menu/PaneMain/Gallery", pane, "GalleryAction", "Gallery");
		InstantVideo video = SceneBuilder.Add<InstantVideo>("Menu/PaneMain/InstantVideo");
		SceneBuilder.Text("Menu/PaneMain/InstantVideo/Label", "Watch a video for free gold");
		// Only the GameObject of the "FREE" text is kept, so the video component can show or hide
		// it.
		video.promo = SceneBuilder.Text("Menu/PaneMain/InstantVideo/Promo", "FREE").gameObject;
		return pane;
	}

	static ChapterPane BuildChapterPane(){
		ChapterPane pane = AddPane<ChapterPane>("PaneChapter", PaneType.ChooseChapter, true);
		// Unlike the other panes, the title is read from the pane's paneTitle field as it stands
		// right after the component was added.
		TopBar(pane, pane.paneTitle);
		HorizontalScrollList scroll = SceneBuilder.Add<HorizontalScrollList>("Menu/PaneChapter/Scroll");
		// The scroll list gets one slot.
		scroll.slots = new Transform[] { SceneBuilder.Obj("Menu/PaneChapter/Scroll/Slot0").transform };
		scroll.elementLength = 1.5F;
		scroll.offset = 0.1F;
		pane.scrollList = scroll;

		string path = "Menu/PaneChapter/Scroll/Chapter0";
		ChapterDisplay display = SceneBuilder.Add<ChapterDisplay>(path);
		display.button = SceneBuilder.Add<ColoredMenuButtonWithLabel>(path + "/Button");
		display.button.underlay = SceneBuilder.Add<SpriteRenderer>(path + "/Button/Underlay");
		display.button.labelDisplay = SceneBuilder.Text(path + "/Button/Label", "");
		display.progressDisplay = SceneBuilder.Text(path + "/Progress", "");
		// Only one chapter display is built, so chapterDisplays has one entry.
		pane.chapterDisplays = new ChapterDisplay[] { display };
		return pane;
	}

	static GameModePane BuildGameModePane(){
		GameModePane pane = AddPane<GameModePane>("PaneMode", PaneType.ChooseMode, true);
		TopBar(pane, "Choose game mode");
		pane.roller = SceneBuilder.Add<HorizontalRoller>("Menu/PaneMode/Modes");
		// The label array's length sets the button count: 4 here gives Mode0 to Mode3, each with a
		// Label child.
		pane.modeLabels = new TextMesh[4];
		pane.modeButtons = ListButtons("Menu/PaneMode/Modes/Mode", pane.modeLabels);
		return pane;
	}

	static MapPane BuildMapPane(MenuControl menu){
		MapPane pane = AddPane<MapPane>("PaneMap", PaneType.ChooseMap, true);
		TopBar(pane, "Choose map");
		pane.roller = SceneBuilder.Add<HorizontalRoller>("Menu/PaneMap/Maps");
		pane.mapLabels = new TextMesh[4];
		pane.mapButtons = ListButtons("Menu/PaneMap/Maps/Map", pane.mapLabels);
		// Rewards sends to MenuControl rather than to the map pane, which is why this builder
		// takes the menu.
		SceneBuilder.Btn<MenuButton>("Menu/PaneMap/Rewards", menu, "ShowRewardsForCurrentGameMode", "Rewards");
		return pane;
	}

	// One button with a label per entry of labels, at prefix0, prefix1, ...
	static MenuRollerIntButton[] ListButtons(string prefix, TextMesh[] labels){
		// Fills labels in place and returns a button array of the same length; for prefix
		// ".../Mode" and i = 2 it builds ".../Mode2" and ".../Mode2/Label", and an empty labels
		// array gives an empty result.
		MenuRollerIntButton[] buttons = new MenuRollerIntButton[labels.Length];
		for(int i = 0; i < labels.Length; i++){
			// These are added with Add, not Btn, so no control or handler name is set on them
			// here.
			buttons[i] = SceneBuilder.Add<MenuRollerIntButton>(prefix + i);
			labels[i] = SceneBuilder.Text(prefix + i + "/Label", "");
		}
		return buttons;
	}

	static ResultsPane BuildResultsPane(){
		ResultsPane pane = AddPane<ResultsPane>("PaneResults", PaneType.Results, true);
		TopBar(pane, "Results");
		pane.positionDisplay = SceneBuilder.Text("Menu/PaneResults/Position", "");
		pane.rewardDisplay = SceneBuilder.Text("Menu/PaneResults/Reward", "");
		SceneBuilder.Btn<MenuButton>("Menu/PaneResults/Continue", pane, "ContinueAction", "Continue");
		return pane;
	}

	static MapRewardsPane BuildMapRewardsPane(){
		MapRewardsPane pane = AddPane<MapRewardsPane>("PaneRewards", PaneType.Rewards, true);
		TopBar(pane, "Rewards");
		pane.titleDisplay = SceneBuilder.Text("Menu/PaneRewards/Mode", "");
		// Four lines, Map0 to Map3, each starting empty.
		pane.mapLines = new TextMesh[4];
		for(int i = 0; i < pane.mapLines.Length; i++)
			pane.mapLines[i] = SceneBuilder.Text("Menu/PaneRewards/Map" + i, "");
		return pane;
	}

	static ShopPane BuildShopPane(){
		ShopPane pane = AddPane<ShopPane>("PaneShop", PaneType.Shop, true);
		TopBar(pane, "Shop");
		pane.roller = SceneBuilder.Add<HorizontalRoller>("Menu/PaneShop/Items");
		// Six shop items, Item0 to Item5.
		pane.itemLabels = new TextMesh[6];
		pane.itemButtons = ListButtons("Menu/PaneShop/Items/Item", pane.itemLabels);
		return pane;
	}

	static OptionsPane BuildOptionsPane(){
		// Options is the only pane built here with no bottom bar.
		OptionsPane pane = AddPane<OptionsPane>("PaneOptions", PaneType.Options, false);
		TopBar(pane, "Options");
		pane.musicDisplay = OptionButton(pane, "Music");
		pane.soundDisplay = OptionButton(pane, "Sound");
		pane.muteDisplay = OptionButton(pane, "Mute");
		pane.steeringDisplay = OptionButton(pane, "Steering");
		pane.cameraDisplay = OptionButton(pane, "Camera");
		pane.unitsDisplay = OptionButton(pane, "Units");
		return pane;
	}

	/// <summary>
	/// For "Music" this builds "Menu/PaneOptions/Music", which sends "MusicAction" to the pane, and
	/// returns its empty Label text for the pane to fill; the label is null in Btn, so this is the
	/// only Label created.
	/// </summary>
	static TextMesh OptionButton(OptionsPane pane, string option){
		string path = "Menu/PaneOptions/" + option;
		SceneBuilder.Btn<MenuButton>(path, pane, option + "Action", null);
		return SceneBuilder.Text(path + "/Label", "");
	}

	static AchievementsPane BuildAchievementsPane(){
		AchievementsPane pane = AddPane<AchievementsPane>("PaneAchievements", PaneType.Achievements, true);
		TopBar(pane, "Achievements");
		pane.scrollList = SceneBuilder.Add<VerticalScrollList>("Menu/PaneAchievements/List");
		// The Claim object groups the claim button, so the pane can show or hide them together.
		pane.claimGroup = SceneBuilder.Obj("Menu/PaneAchievements/Claim");
		SceneBuilder.Btn<MenuButton>("Menu/PaneAchievements/Claim/Button", pane, "ClaimAllRewards", "Claim all rewards");
		return pane;
	}

}
