using UnityEngine;

/// <summary>
/// One chapter on the chapter pane: a button with its name, and how many of its maps were won.
/// </summary>
public class ChapterDisplay : MonoBehaviour
{
	public ColoredMenuButtonWithLabel button;
	public TextMesh progressDisplay;

	ChapterPane pane;
	ChapterData chapter;

	public void Init(ChapterPane chapterPane, ChapterData chapterData, HorizontalScrollList scrollList){
		pane = chapterPane;
		chapter = chapterData;
		scrollList.AddElement(transform);
		scrollList.FitBoundsToLength();
		button.Set(this, "ChooseAction", button.currentColor, chapter.name);
		Refresh();
	}

	public void Refresh(){
		int won = 0;
		int total = 0;
		foreach(GameModeData mode in chapter.modes){
			foreach(MapData map in mode.maps){
				total++;
				if(map.BestPosition == 0)
					won++;
			}
		}
		progressDisplay.text = "Gold trophies: " + won + "/" + total;
	}

	void ChooseAction(){
		pane.ChooseChapter(chapter);
	}
}
