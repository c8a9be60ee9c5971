using UnityEngine;

/// <summary>
/// One screen of the menu. Init hides it; Show activates it and reports to MenuControl after 0.5 s;
/// Hide reports that it will hide at once, then deactivates it and reports again after 0.5 s.
/// </summary>
public class Pane : MonoBehaviour
{
	public PaneType type;
	public bool hasBottomBar;

	public virtual void Init(){
		gameObject.SetActive(false);
	}

	public virtual void Refresh(){
	}

	public virtual void Show(){
		WillShow();
		this.Invoke(ShowFinished, 0.5F);
	}

	public virtual void Hide(){
		WillHide();
		this.Invoke(HideFinished, 0.5F);
	}

	public virtual bool CanHide(){
		return true;
	}

	public virtual void PrepareToHide(){
	}

	// Activates here rather than in Show, because overrides of Show (CarDetailsPane) call only
	// WillShow.
	protected virtual void WillShow(){
		gameObject.SetActive(true);
	}

	protected virtual void WillHide(){
		MenuControl.instance.PaneWillHide(this);
	}

	protected void ShowFinished(){
		MenuControl.instance.PaneShown(this);
	}

	protected void HideFinished(){
		gameObject.SetActive(false);
		MenuControl.instance.PaneHidden(this);
	}

	protected void Back(){
		MenuControl.instance.GoBack();
	}
}
