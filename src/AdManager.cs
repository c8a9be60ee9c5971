/*
 * Coordinates interstitial and video ads through the MoPubUniversal wrapper for players who are
 * not premium. Init spawns a persistent instance and, only when ads are enabled, initializes
 * MoPubUniversal and subscribes the static interstitial handlers; the instance's Awake subscribes
 * the video handlers on its own. CameBackFromGame counts finished games and, on every second game
 * with a ready game interstitial, hands the caller's continuation to ShowDelayedAd. ShowDelayedAd
 * stores that continuation in the shared closeAction so the close or show-failed handler can run
 * it later. A closed interstitial re-requests the game unit, and failed loads retry after a delay.
 */
using UnityEngine;
using System.Collections;

public class AdManager : MonoBehaviour {

    /// <summary>
    /// Games returned from; CameBackFromGame uses its parity to decide on an ad, and AppRated sets
    /// it back to zero.
    /// </summary>
    public static int gameCount = 0;

    public static AdManager instance;

    /// <summary>
    /// When true, CameBackFromGame skips the ad logic and lowers the count instead of raising it.
    /// </summary>
    public bool backFromRater;

    /// <summary>
    /// Continuation set by ShowDelayedAd and run by InterstitialClosed or
    /// InterstitialShowFailedEvent, so the caller resumes once the ad goes away; only the latest
    /// action is kept.
    /// </summary>
    private static System.Action closeAction;

    public static string entryInterstitialId = string.Empty;
    public static string gameInterstitialId = "YOUR_GAME_INTERSTITIAL_AD_UNIT_ID";
    public static string videoAdUnitId = "YOUR_VIDEO_AD_UNIT_ID";

    public static float entryInterstitialDelay = 1.5f;
    public static float inGameInterstitialDelay = 1.5f;

	
	public static void Init () {
        // The instance must exist before any handler runs, since InterstitialReceiveFailed and
        // CameBackFromGame dereference it.
        instance = CreationHelper.SpawnScriptInstance<AdManager>(PersistentAnchor.Get());

        // Premium players get no MoPub init and no interstitial handlers, though Awake still wires
        // the video events.
        if (AdsEnabled) {
            MoPubUniversal.Init();
            //Listeners for MoPub events
            MoPubUniversal.InterstitialClosedEvent += InterstitialClosed;
            MoPubUniversal.InterstitialReceiveFailedEvent += InterstitialReceiveFailed;
            MoPubUniversal.InterstitialReceivedEvent += InterstitialAdReceived;
            MoPubUniversal.InterstitialShowFailedEvent += InterstitialShowFailedEvent;

            CacheEntryInterstitial();
        }
	}

    /// <summary>
    /// Runs the stored continuation so the game flow resumes even when the ad could not be shown.
    /// </summary>
    static void InterstitialShowFailedEvent() {
        if (closeAction != null)
            closeAction();
    }

    void Awake() {
        DontDestroyOnLoad(gameObject);

        // The video handlers are instance methods, so they are bound here rather than in the
        // static Init.
        MoPubUniversal.VideoInterstitialReceivedEvent += VideoAdReceived;
        MoPubUniversal.VideoInterstitialReceiveFailedEvent += VideoAdReceiveFailed;
        MoPubUniversal.VideoInterstitialClosedEvent += VideoInterstitialAdClosed;
        MoPubUniversal.VideoAdFinishedEvent += VideoAdFinished;
        MoPubUniversal.ForceAdColonyRequestEvent += ForceAdColonyRequest;
    }

    void OnDisable() {
        MoPubUniversal.VideoInterstitialReceivedEvent -= VideoAdReceived;
        MoPubUniversal.VideoInterstitialClosedEvent -= VideoInterstitialAdClosed;
        MoPubUniversal.VideoAdFinishedEvent -= VideoAdFinished;
        MoPubUniversal.ForceAdColonyRequestEvent -= ForceAdColonyRequest;
    }

    /// <summary>
    /// Example: gameCount goes 0 to 1 (no ad), 1 to 2 (ad if ready), 2 to 3 (no ad). When
    /// backFromRater is set, the count drops by one once Loader.launchCnt exceeds 1 and no ad is
    /// tried. The action runs at once unless an ad is shown, in which case it waits in closeAction.
    /// </summary>
    public static void CameBackFromGame(System.Action action) {
        if (instance.backFromRater) {
            if (Loader.launchCnt > 1)
                gameCount--;

            if (action != null)
                action();
        } else {
            gameCount++;

            if (gameCount % 2 == 0)
            {
                // If the game unit is not ready, a request is queued for the next even game and
                // the player goes on without waiting.
                if (IsInterstitialReady(gameInterstitialId))
                    ShowDelayedAd(action);
                else {
                    CacheGameInterstitial();

                    if (action != null)
                        action();
                }
            } else {            
                if (action != null)
                    action();
            }
        }
    }

    public void AppRated() {
        gameCount = 0;
    }

    #region Interstitial
    public static void CacheEntryInterstitial() {
    }

    static void CacheGameInterstitial() {
        if (AdsEnabled)
            MoPubUniversal.RequestInterstitial(gameInterstitialId);
    }

    //Each ad unit must be requested, cached and then shown separately
    public static bool IsInterstitialReady(string interstitialID) {
        // AdsEnabled is checked first, so premium players get false without MoPubUniversal being
        // asked.
        return AdsEnabled && MoPubUniversal.IsInterstitialReady(interstitialID);
    }

    public static void ShowInterstitial(string interstitialID) {
        if (AdsEnabled)
            MoPubUniversal.ShowInterstitial(interstitialID);
    }
    
    /// <summary>
    /// Requests the next game interstitial right away so one can be ready for the following even
    /// game, lets InstantVideo show again, then resumes the caller.
    /// </summary>
    static void InterstitialClosed() {
        CacheGameInterstitial();

        if (InstantVideo.instance != null)
            InstantVideo.instance.SetCanShow(true);

        if (closeAction != null)
            closeAction();
    }

    /// <summary>
    /// Retries through Reinvoke after 20 seconds when the device is connected or 30 seconds when
    /// not; premium players get no retry.
    /// </summary>
    static void InterstitialReceiveFailed() {
        if (AdsEnabled) {
            if (Device.IsConnected())
                instance.Reinvoke(instance.RequestInterstitialAgain, 20f);
            else
                instance.Reinvoke(instance.RequestInterstitialAgain, 30f);            
        }
    }

    void RequestInterstitialAgain() {
        CacheGameInterstitial();
    }

    #endregion

    public static bool AdsEnabled {
        get {
            return !PlayerData.IsPremium();
        }
    }

    static void InterstitialAdReceived() {
    }


    #region Video Ad

    /// <summary>
    /// Retries through string-based Invoke after ten seconds, so renaming RequestVideoAd would stop
    /// this retry without a compile error.
    /// </summary>
    void VideoAdReceiveFailed() {
        Invoke("RequestVideoAd", 10f);
    }

    void VideoAdReceived() {
        if (InstantVideo.instance != null)
            InstantVideo.instance.SetHasAd(true);
    }

    /// <summary>
    /// Requests the next video at once, then checks its readiness two seconds later in
    /// RefreshVideoAd.
    /// </summary>
    void VideoInterstitialAdClosed() {
        MoPubUniversal.RequestVideoInterstitial(videoAdUnitId);

        Invoke("RefreshVideoAd", 2f);
    }

    void RefreshVideoAd() {
        if (InstantVideo.instance != null)
            InstantVideo.instance.SetHasAd(MoPubUniversal.IsVideoInterstitialReady(videoAdUnitId));

        // The promo is enabled again only when no object named PaneShop exists in the scene.
        if (!GameObject.Find("PaneShop"))
            InstantVideo.CanShowPromo(true);
    }

    /// <summary>
    /// The wrapper reports the outcome as a string; only the exact value "true" counts as success,
    /// and any other string, including "True", counts as failure.
    /// </summary>
    void VideoAdFinished(string status) {
        bool adShowResult = false;

        if (status.Equals("true"))
            adShowResult = true;

        InstantVideo.HandleShowResult(adShowResult);
    }

    public void RequestVideoAd() {
        LoadVideoAd();
    }

    // Reinvoking request with mopub means removing checking for mopub mediator ready which be long way to
    // rollback for fixing this bug. Simple checking loop.
    IEnumerator CheckVideo() {
        yield return new WaitForSeconds(1);
        StartCoroutine("CheckVideo");
    }

    void LoadVideoAd() {
        MoPubUniversal.RequestVideoInterstitial(videoAdUnitId);
    }

    void ForceAdColonyRequest() {
        LoadVideoAd();
    }
    #endregion


    /// <summary>
    /// Prefers the entry unit over the game unit; with neither ready, or with ads off, the action
    /// runs immediately. closeAction is set before these checks, so it holds the action even when
    /// no ad is shown.
    /// </summary>
    public static void ShowDelayedAd(System.Action action) {
        closeAction = action;

        if (AdsEnabled) {
            if (MoPubUniversal.IsInterstitialReady(entryInterstitialId))
                instance.ShowInterstitialEntryAd();
            else if (MoPubUniversal.IsInterstitialReady(gameInterstitialId))
                instance.ShowInterstitialInGameAd();
            else {
                if (action != null)
                    action();
            }
        } else {
            if (action != null)
                action();
        }
    }

    /// <summary>
    /// Hides InstantVideo and blocks its promo before showing so they don't overlap the
    /// interstitial; InterstitialClosed later calls SetCanShow(true).
    /// </summary>
    void ShowInterstitialEntryAd() {
        if (InstantVideo.instance != null)
            InstantVideo.instance.Hide(true);

        InstantVideo.CanShowPromo(false);
        MoPubUniversal.ShowInterstitial(entryInterstitialId);
    }

    void ShowInterstitialInGameAd() {
        if (InstantVideo.instance != null)
            InstantVideo.instance.Hide(true);

        InstantVideo.CanShowPromo(false);
        MoPubUniversal.ShowInterstitial(gameInterstitialId);
    }

    public static bool IsEntryInterstitialReady() {
        return MoPubUniversal.IsInterstitialReady(entryInterstitialId);
    }

    private void RequestEntryAd() {
        MoPubUniversal.RequestInterstitial(entryInterstitialId);
    }
}
