using UnityEngine;

/// <summary>
/// Lists the chosen chapter's game modes and their state; only unlocked ones can be picked.
/// </summary>
public class GameModePane : Pane, IIntButtonReceiver
{
	public HorizontalRoller roller;
	public MenuRollerIntButton[] modeButtons;
	public TextMesh[] modeLabels;

	ChapterData chapter;

	public override void Init(){
		roller.Init();
		for(int i = 0; i < modeButtons.Length; i++){
			modeButtons[i].receiver = this;
			modeButtons[i].id = i;
			modeButtons[i].roller = roller;
		}
		base.Init();
	}

	public void Load(ChapterData chapterData, bool refresh){
		chapter = chapterData;
		roller.MoveToEnd();
		if(refresh)
			Refresh();
	}

	// Modes whose level is reached unlock when the pane comes into view, so after a race that
	// reached it MenuControl.LeftResults (CanUnlockAnyModes) still returns here to show them.
	protected override void WillShow(){
		base.WillShow();
		if(chapter != null){
			foreach(GameModeData mode in chapter.modes){
				if(!mode.isUnlocked && mode.unlockLevel <= PlayerData.Level)
					mode.Unlock();
			}
		}
		Refresh();
	}

	public override void Refresh(){
		if(chapter == null)
			return;
		for(int i = 0; i < modeButtons.Length; i++){
			bool used = i < chapter.modes.Length;
			modeButtons[i].gameObject.SetActive(used);
			if(used)
				modeLabels[i].text = ModeText(chapter.modes[i]);
		}
	}

	static string ModeText(GameModeData mode){
		if(!mode.isUnlocked)
			return mode.name + " (locked, level " + mode.unlockLevel + ")";
		if(mode.isNew)
			return mode.name + " (new)";
		return mode.name;
	}

	public void ButtonPressed(int id){
		if(chapter != null && id < chapter.modes.Length && chapter.modes[id].isUnlocked)
			MenuControl.instance.GameModePicked(chapter.modes[id]);
	}

	public void LevelupWindowHidden(){
		Refresh();
	}
}
