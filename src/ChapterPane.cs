/*
 * Shows one display per chapter in a horizontal scroll list and passes a tapped chapter to
 * MenuControl.
 */
using UnityEngine;

public class ChapterPane : Pane
{
	public ChapterDataManager chapterDatas;
	public HorizontalScrollList scrollList;
	public ChapterDisplay[] chapterDisplays;
	public string paneTitle = "Tap to Choose Your Chapter";
	public override void Init(){
		scrollList.Init();
		chapterDatas = DataManager.Instance.chapterDataManager;
		// Displays are indexed by chapter position, so chapterDisplays needs at least as many
		// entries as there are chapters; the scroll list is initialised first because each display
		// receives it.
		for(int i = 0; i < chapterDatas.Count; i++)
			chapterDisplays[i].Init(this, chapterDatas[i], scrollList);
		base.Init();
	}

	public override void Refresh(){
		for(int i = 0; i < chapterDatas.Count; i++){
			chapterDisplays[i].Refresh();
		}
	}

	public void ChooseChapter(ChapterData chapterData){
		MenuControl.instance.ChapterPicked(chapterData);
	}

	public void BackAction(){
		Back();
	}
}
