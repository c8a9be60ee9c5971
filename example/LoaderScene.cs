using UnityEngine;
using MIVEFEN.Other.Info;

/// <summary>
/// The first scene: the Loader with its loading bar and privacy policy window.
/// </summary>
public static class LoaderScene
{
	public static void Build(){
		LoadingBar bar = SceneBuilder.Add<LoadingBar>("Loader/Bar");
		bar.tf = bar.transform;
		SceneBuilder.Add<SpriteRenderer>("Loader/Bar").material = new Material(Shader.Find("Sprites/Default"));
		PrivacyPolicy privacyPolicy = SceneBuilder.Add<PrivacyPolicy>("Loader/PrivacyPolicy");
		SceneBuilder.Text("Loader/PrivacyPolicy/Text", "Privacy policy (Back closes it)");
		privacyPolicy.gameObject.SetActive(false);
		Loader loader = SceneBuilder.Add<Loader>("Loader");
		loader.bar = bar;
		loader.privacyPolicy = privacyPolicy;
	}
}
