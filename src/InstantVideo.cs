using UnityEngine;

/// <summary>
/// The main menu's free-gold video button. It sits on the main pane, so it shows only there, and
/// only while videos may show and an ad is loaded. The state is static, so a rebuilt menu keeps what
/// AdManager reported.
/// </summary>
public class InstantVideo : MenuButton
{
	public static InstantVideo instance;
	public GameObject promo;

	static bool canShow;
	static bool hasAd;
	static bool promoAllowed = true;

	void Awake(){
		instance = this;
		control = this;
		methodToCall = "PlayVideo";
		Refresh();
	}

	void OnDestroy(){
		if(instance == this)
			instance = null;
	}

	public void SetCanShow(bool value){
		canShow = value;
		Refresh();
	}

	public void SetHasAd(bool value){
		hasAd = value;
		Refresh();
	}

	// Hidden until SetCanShow(true) (AdManager calls it when the interstitial closes).
	public void Hide(bool immediately){
		canShow = false;
		Refresh();
	}

	// The promo label, not the button: AdManager allows it again only after a video, which needs
	// the button.
	public static void CanShowPromo(bool value){
		promoAllowed = value;
		if(instance != null)
			instance.Refresh();
	}

	public static void HandleShowResult(bool success){
		if(success)
			StoreManager.ForcePurchaseItem(StoreItemID.GoldPackFree);
	}

	void Refresh(){
		gameObject.SetActive(canShow && hasAd);
		promo.SetActive(promoAllowed);
	}

	// The loaded ad is used up; AdManager requests the next one when this one closes.
	void PlayVideo(){
		SetHasAd(false);
		MoPubUniversal.ShowVideoInterstitial(AdManager.videoAdUnitId);
	}
}
