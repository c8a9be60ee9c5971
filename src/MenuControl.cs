/*
 * Runs the menu scene: keeps a stack of panes for forward and back navigation, remembers the
 * chosen car, chapter, game mode and map, and starts races. Awake initialises every pane and
 * restores the last car and chapter; Start pushes the main pane, rebuilds the stack after a
 * finished race and shows the top pane. A pane change only hides the current pane and PaneHidden
 * then shows the stack's top, so the stack must be updated before Hide is called. inputEnabled is
 * off from a pane's hiding until the next one has shown.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MenuControl : MonoBehaviour, IEscapeBackable
{
	/// <summary>
	/// Set in Awake, before any pane is initialised.
	/// </summary>
	static public MenuControl instance = null;
	/// <summary>
	/// Cleared by PaneWillHide and GoRace, set by PaneShown and Awake; EscapeButtonAction and
	/// OnApplicationPause act only while it is set.
	/// </summary>
	public static bool inputEnabled = false;
	/// <summary>
	/// Set by the car details play actions; while true GoRace does not charge the map cost.
	/// </summary>
	public static bool isTrial = false;

	//***************************** MAIN *****************************

	//panes
	private Stack<Pane> paneStack = new Stack<Pane>();
	private Pane currentPane;
	public MainPane mainPane;
	public ChapterPane chapterPane;
	public GameModePane gameModePane;
	public MapPane mapPane;
	public CarDetailsPane carDetailsPane;
	public ResultsPane resultsPane;
	public MapRewardsPane mapRewardsPane;
	public ShopPane shopPane;
	public OptionsPane optionsPane;
	public AchievementsPane achievPane;
	/// <summary>
	/// Maps each PaneType to its pane; ShowPane and GoBackTo look panes up here and Awake
	/// initialises each one.
	/// </summary>
	public Dictionary<PaneType, Pane> panes;

	public PlayerInfoBar playerInfoBar;
	CarDataManager carDatas;
	ChapterDataManager chapterDatas;

	public CarData chosenCar;
	ChapterData chosenChapter;
	GameModeData chosenGameMode;
	MapData chosenMap;

	public Window exitWindow;
	public Window galleryWindow;
	public MusicController musicController;
	public LevelUpWindow levelUpWindow;

	private void Awake(){
		instance = this;
		Global.Init();

		inputEnabled = true;

		DataManager dataManager = DataManager.Instance;
		carDatas = dataManager.carDataManager;
		chapterDatas = dataManager.chapterDataManager;

		panes = new Dictionary<PaneType, Pane>{
			{PaneType.Main, mainPane},
			{PaneType.CarDetails, carDetailsPane},
			{PaneType.ChooseMap, mapPane},
			{PaneType.ChooseMode, gameModePane},
			{PaneType.ChooseChapter, chapterPane},
			{PaneType.Results, resultsPane},
			{PaneType.Rewards, mapRewardsPane},
			{PaneType.Shop, shopPane},
			{PaneType.Options, optionsPane},
			{PaneType.Achievements, achievPane}
		};

		foreach(KeyValuePair<PaneType, Pane> pair in panes)
			pair.Value.Init();

		// The last car and default chapter are restored only after every pane has been
		// initialised.
		ChooseLastCar();
		ChooseLastChapter();

		// Time scale is reset to normal and the screen is kept awake while the menu runs.
		Time.timeScale = 1;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	private void Start(){
		Global.LateInit();

		paneStack.Push(mainPane);

		playerInfoBar.Init();

		// Returning from a finished race goes straight to results, unless the race data is marked
		// as debug.
		if(RaceData.IsCurrentFinished() && !RaceData.IsDebug()){
			StartFromRaceResults();
		}
		ShowTopPane();

		// The escape handler is registered only once the loader is done.
		if(Loader.loaderDone){
			EscapeButtonHandler.Register(this);
		}

		levelUpWindow.Init();

		// Player data changes unlock cars by level and re-read the last chosen car; OnDestroy
		// removes this handler with an equal delegate.
		PlayerData.ChangedEvent += new EventExtensions.EventDelegate(PlayerDataChanged);
	}

	public void StartFromRaceResults(){
		RaceData raceData = RaceData.current;
		// Builds the stack main, game mode, results, so going back from results lands on the game
		// mode pane of the chapter restored in Awake.
		chosenGameMode = raceData.map.parent;

		paneStack.Push(gameModePane);
		gameModePane.Load(chosenChapter, true);
		
		paneStack.Push(resultsPane);
	}

	//***************************** MOVEMENT BETWEEN PANES *****************************
	public void ShowPane(PaneType paneToShow, bool canBackToPrevious = true){
		Pane currentPane = paneStack.Peek();
		Pane nextPane = panes[paneToShow];

		// Asking for the pane already on top does nothing.
		if(currentPane != nextPane){

			// Without a way back the current pane is popped first; e.g. with main and chapter list
			// on the stack, ChapterPicked leaves main and game mode, so back skips the chapter
			// list.
			if(!canBackToPrevious){
				paneStack.Pop();
			}

			// No push when popping has already left the wanted pane on top, so it is never stacked
			// twice in a row.
			if(paneStack.Peek().type != paneToShow){
				paneStack.Push(nextPane);
			}
			
			ToggleBottomBar(nextPane.hasBottomBar);
			
			// Only the old pane is hidden here; the next one is shown by ShowTopPane from
			// PaneHidden.
			currentPane.Hide();
		}
	}

	public void ToggleBottomBar(bool shouldShow){
		if(shouldShow && !playerInfoBar.isShowing)
			playerInfoBar.Show();
		else if(!shouldShow && playerInfoBar.isShowing)
			playerInfoBar.Hide();
	}

	public void GoBack(){
		// With more than the main pane on the stack, the top pane is popped and hidden if it
		// allows it; otherwise it is asked to close its own layer first and back has to be
		// requested again.
		if(paneStack.Count > 1){
			Pane currentPane = paneStack.Peek();
			if(currentPane.CanHide()){
				paneStack.Pop();
				currentPane.Hide();
			}else{
				currentPane.PrepareToHide();
			}
		}else{
			// On the main pane alone, back toggles the exit window.
			if(IsExitWindowVisible()){
				HideExitWindow();
			}else{
				ShowExitWindow();
			}
		}
	}

	public void GoBackTo(PaneType paneToBackTo){
		if(paneStack.Count > 1){
			Pane currentPane = paneStack.Peek();
			if(currentPane.CanHide()){
				paneStack.Pop();
				// The top pane is replaced by the target instead of popping down to it; e.g. main,
				// game mode, results with ChooseMap gives main, game mode, map.
				paneStack.Push(panes[paneToBackTo]);
				currentPane.Hide();
			}else{
				currentPane.PrepareToHide();
			}
		}else{
			if(IsExitWindowVisible()){
				HideExitWindow();
			}else{
				ShowExitWindow();
			}
		}
	}

	public void ShowTopPane(){
		Pane topPane = paneStack.Peek();
		if(topPane.type == PaneType.ChooseMap){
			
		}
		topPane.Show();
		// The player info bar is matched to the pane just shown.
		ToggleBottomBar(topPane.hasBottomBar);
	}

	public void RefreshCurrentPane(){
		if(paneStack.Count > 0)
			paneStack.Peek().Refresh();
	}

	public PaneType GetCurrentPaneType(){
		return paneStack.Peek().type;
	}

	//***************************** PANE CALLBACKS *****************************

	public void PaneWillHide(Pane pane){ inputEnabled = false; }
	public void PaneHidden(Pane pane){ ShowTopPane(); }
	public void PaneShown(Pane pane){ inputEnabled = true; }

	//***************************** MAIN SCREEN ACTIONS *****************************
	public void ShowSinglePlayer(){
		if(!IsExitWindowVisible()){
			// With a remembered chapter the chapter list is skipped and its game modes are shown
			// directly.
			if(chosenChapter != null){
				gameModePane.Load(chosenChapter, true);
				ShowPane(PaneType.ChooseMode);
			}else{
				ShowPane(PaneType.ChooseChapter);
			}
		}
	}

	public void ShowOptions(){
		ShowPane(PaneType.Options);
	}

	public void ShowShop(){
		ShowPane(PaneType.Shop);
	}

	//***************************** GARAGE LOGIC *****************************
	private void ChooseLastCar(){
		chosenCar = carDatas.LastChosen;
	}

	private void ChooseLastChapter(){
		if(chapterDatas.HasDefaultChapter())
			chosenChapter = chapterDatas.Default;
	}

	public void ChoosePreviousCar(){
		chosenCar = carDatas.ChoosePrevious();
		// The details pane is reloaded only when it is on top, and it keeps the flow from its last
		// full load.
		if(GetCurrentPaneType() == PaneType.CarDetails)
			carDetailsPane.LoadCarDetails(chosenCar);
	}

	public void ChoosePreviousOwnedCar(){
		chosenCar = carDatas.ChoosePreviousOwned();
		if(GetCurrentPaneType() == PaneType.CarDetails)
			carDetailsPane.LoadCarDetails(chosenCar);
	}

	public void ChooseNextCar(){
		chosenCar = carDatas.ChooseNext();
		if(GetCurrentPaneType() == PaneType.CarDetails)
			carDetailsPane.LoadCarDetails(chosenCar);
	}

	public void ChooseNextOwnedCar(){
		chosenCar = carDatas.ChooseNextOwned();
		if(GetCurrentPaneType() == PaneType.CarDetails)
			carDetailsPane.LoadCarDetails(chosenCar);
	}

	public void ShowCarDetails(CarData car){
		chosenCar = car;
		carDetailsPane.LoadCarDetails(chosenCar, CarDetailFlow.Garage);
		ShowPane(PaneType.CarDetails);
	}
	//***************************** EXIT Windows *****************************
	
	public void ShowExitWindow(){
		exitWindow.Show();
	}
	
	public void HideExitWindow(){
		exitWindow.Hide();
	}
	
	public bool IsExitWindowVisible(){
		return exitWindow.IsActive();
	}

	//***************************** GALLERY Windows *****************************
	public void ShowGalleryWindow(){
		galleryWindow.Show();
	}

	//***************************** GAME MODE LOGIC *****************************

	public void ChapterPicked(ChapterData chapterData){
		chosenChapter = chapterData;
		// The chapter also becomes the default that ChooseLastChapter restores on the next Awake.
		chapterDatas.Default = chapterData;
		gameModePane.Load(chapterData, true);
		ShowPane(PaneType.ChooseMode, false);
	}

	public void GameModePicked(GameModeData gameModeData){
		chosenGameMode = gameModeData;
		chosenGameMode.SetNotNew();
		mapPane.Load(gameModeData);
		ShowPane(PaneType.ChooseMap);
	}

	public void MapPicked(MapData map){
		chosenMap = map;

		// A map whose cost the player cannot pay is refused before the car is chosen; GoRace
		// repeats the check.
		if(!chosenMap.costToPlay.HasNoPrices() && !PlayerData.CanSpendResources(chosenMap.costToPlay)){
			PopupManager.CreatePopup(PopupType.Confirm, null, null, "Race", "You don't have enough\nfunds to play this map");
		}else{
			carDetailsPane.LoadCarDetails(chosenCar, CarDetailFlow.Race);
			MIVEFEN.Rater.Test02.Rater.TryShowing(2);
			ShowPane(PaneType.CarDetails);
		}
	}

	public void ShowRewardsForCurrentGameMode(){
		mapRewardsPane.Load(chosenGameMode);
		ShowPane(PaneType.Rewards);
	}

	public void CarPicked(CarData car){
		chosenCar = car;
		// Stored as the last chosen car, which ChooseLastCar and PlayerDataChanged read back.
		carDatas.LastChosen = car;
		GoRace();
	}

	public void GoRace(){
		Global.AddGameCount();

		if(!chosenMap.costToPlay.HasNoPrices() && !PlayerData.CanSpendResources(chosenMap.costToPlay)){
			PopupManager.CreatePopup(PopupType.Confirm, null, null, "Race", "You don't have enough\nfunds to play this map");
		}else{
			// The race data is built from the chosen map and the car's current parameters before
			// the race load starts.
			RaceData.current = new RaceData(chosenMap, new RacePlayerData("Player", chosenCar.GetCurrentParams()));
			RaceLoader.LoadCurrentRace();
			musicController.FadeOut();

			// Trial races and free maps are not charged.
			if(!isTrial && !chosenMap.costToPlay.HasNoPrices() ){
				PlayerData.TrySpendingResources(chosenMap.costToPlay);
			}
			
			// Input stays off so no menu action runs while the race loads.
			inputEnabled = false;
		}
	}

	public void LeftResults(){
		// If the finished map's chapter can unlock modes at the player's level, back pops results
		// to the game mode pane; otherwise the mode's map list is loaded and replaces results.
		if(RaceData.current.map.parent.parent.CanUnlockAnyModes(PlayerData.Level)){
			instance.GoBack();
		}else{
			mapPane.Load(chosenGameMode);
			instance.GoBackTo(PaneType.ChooseMap);
		}

		if(InstantVideo.instance != null)
			InstantVideo.instance.SetCanShow(true);
	}

	//levelup window sakriven
	public void LevelupWindowHidden(){
		gameModePane.LevelupWindowHidden();
	}

	//***************************** PLAYER PROFILE *****************************

	void PlayerDataChanged(){
		carDatas.UnlockCarsByLevel(PlayerData.Level);
		ChooseLastCar();
	}

	//***************************** QUIT *****************************
	
	void QuitAction(){
		Application.Quit();
	}
	
	public void EscapeButtonAction(){
		// Escape is ignored while a pane is hiding or a race is loading.
		if(inputEnabled)
			GoBack();
	}
	
	void OnApplicationPause(bool paused){
		// On resume the top pane is refreshed so the timers and resources it shows are current.
		if(!paused && inputEnabled){
			RefreshCurrentPane();
		}
	}
	
	void OnDestroy(){
		EscapeButtonHandler.Deregister(this);
		shopPane.WillDestroy();
		PlayerData.ChangedEvent -= new EventExtensions.EventDelegate(PlayerDataChanged);
	}
}
