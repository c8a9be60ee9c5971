/*
 * Runs the boot screen. Awake counts the launch, starts the bar and launches the setup coroutine,
 * which initialises global state and analytics and then loads the "Menu" level asynchronously
 * while filling the bar. Once the level is in, the privacy policy is shown and the loader waits
 * for its close event. It then fades out, hands escape handling to MenuControl and destroys
 * itself, and its two static events mark the start and the end of that fade.
 */
using System;
using System.Collections;
using System.Security.Policy;
using MIVEFEN.Other.Info;
using MIVEFEN.Rater.Test02;
using UnityEngine;
using Random = UnityEngine.Random;

public class Loader : MonoBehaviour, IEscapeBackable
{
	public static event EventExtensions.EventDelegate LoaderWillHide;	
	public static event EventExtensions.EventDelegate LoaderHidden ;
	public static Loader instance = null;
	private float angle = 0f;
	public LoadingBar bar;
	private bool isHiding = false;
	public static int launchCnt = 0;
	public PrivacyPolicy privacyPolicy;
	private bool privacyPolicyClosed = false;
	public static bool loaderDone = false;

	private float adLoadTimeout = 6f;

	public static bool IsVisible
	{
		// Turns false once the fade starts, and also after the object is destroyed, because a
		// destroyed Unity object tests as false.
		get { return instance && !instance.isHiding; }
	}

	

	void Awake()
	{
		Rater.Instance.Init();
        instance = this;
		bar.Init();
        bar.SetProgress(0.1f);
		// The count persists in PlayerPrefs; the first launch reads 0 and stores 1.
		launchCnt = PlayerPrefs.GetInt("LaunchCnt", 0) + 1;
		PlayerPrefs.SetInt("LaunchCnt", launchCnt);
		if (launchCnt > 1)
		{
			AdManager.gameCount = 1;
		}
		StartCoroutine(AwakeManual());
		// This subscription is in place long before the policy is shown after the level load, so
		// its close event cannot be missed.
		PrivacyPolicy.onClosed += HandleonClosed;
		EscapeButtonHandler.Register(this);
	}

	private void HandleonClosed(bool obj)
	{
		privacyPolicyClosed = true;
	}

	public void EscapeButtonAction()
	{
		if (privacyPolicy.gameObject.activeSelf)
		{
			privacyPolicy.Close();
		}
	}
	
	private IEnumerator PlayStreamingVideo(string url)
	{
		Handheld.PlayFullScreenMovie(url, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFill);
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		StartCoroutine(AwakeManual());
	}

	
	private IEnumerator AwakeManual()
	{
		Global.Init();
		bar.SetProgress(0.2f);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Without this, the loader would be unloaded along with the current scene when "Menu"
		// loads.
		DontDestroyOnLoad(gameObject);

		yield return new WaitForEndOfFrame();
		
		StartManual();
		var googleAnalytics = GoogleAnalyticsV3.GetNewInstance();
		googleAnalytics.InitializeStandardTracker();
		googleAnalytics.StartSession();
		googleAnalytics.LogScreen("Loader");
	}

	

	private void StartManual()
	{
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		this.StartCoroutine(Load);		
		Shader.WarmupAllShaders();
		Global.LateInit();
		Global.AddSession();
	}
	
	private IEnumerator Load()
	{		
		AsyncOperation op = Application.LoadLevelAsync("Menu");
		while (!op.isDone)
		{
			// Maps load progress into the 20% to 80% span of the bar; for example, 0.5 gives 0.5 *
			// 0.6 + 0.2 = 0.5.
			bar.SetProgress(op.progress * 0.6f + 0.2f);
			yield return null;
		}
		yield return this.StartCoroutine(WaitForInterstitialCache);
	}

	private IEnumerator WaitForInterstitialCache()
	{
		privacyPolicy.gameObject.SetActive(true);

		// Checked once per frame; only HandleonClosed sets this flag.
		while (!privacyPolicyClosed)
		{
			yield return null;
		}
		Hide();
		
	}
	
	private void Hide()
	{
		EventExtensions.EventExtensions.Fire(LoaderWillHide);
		isHiding = true;
		// When the half-second fade to zero ends, iTween calls Autodestroy on this object by name.
		iTween.FadeTo(gameObject, iTween.Hash("amount", 0f, "time", 0.5f, "oncompletetarget", gameObject, "oncomplete", "Autodestroy"));
		
		AdManager.instance.RequestVideoAd();
		InstantVideo.instance.SetCanShow(true);
		loaderDone = true;

		EscapeButtonHandler.Deregister(this);
		EscapeButtonHandler.Register(MenuControl.instance);
	}
	
	private void Autodestroy()
	{
	    EventExtensions.EventExtensions.Fire(LoaderHidden);
		PrivacyPolicy.onClosed -= HandleonClosed;
		if(InstantVideo.instance != null)
		{
		    InstantVideo.instance.SetCanShow(true);
		}
        Destroy(gameObject);
	}

	private bool IsInterstitialCached()
	{
		return AdManager.IsInterstitialReady(AdManager.entryInterstitialId);
	}

	private bool ShouldWaitForAd()
	{
		return Device.IsConnected() && !PlayerData.IsPremium();
	}
}
