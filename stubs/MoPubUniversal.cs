// Stand-in for the MoPub ads plug-in (MoPubUniversal): no ad network here, so no ad ever fills on
// its own. Requests are remembered; a test fills an ad unit with FillInterstitial / FillVideo and
// ends a shown video with FinishVideo. Showing a ready interstitial closes it at once.
using System;
using System.Collections.Generic;

public static class MoPubUniversal
{
	public static event Action InterstitialClosedEvent;
	public static event Action InterstitialReceiveFailedEvent;
	public static event Action InterstitialReceivedEvent;
	public static event Action InterstitialShowFailedEvent;
	public static event Action VideoInterstitialReceivedEvent;
	public static event Action VideoInterstitialReceiveFailedEvent;
	public static event Action VideoInterstitialClosedEvent;
	public static event Action ForceAdColonyRequestEvent;
	public static event Action<string> VideoAdFinishedEvent;

	public static readonly List<string> requestedInterstitials = new List<string>();
	public static readonly List<string> requestedVideos = new List<string>();
	static List<string> readyInterstitials = new List<string>();
	static List<string> readyVideos = new List<string>();

	public static bool IsShowingVideo { get; private set; }

	public static void Init(){
	}

	public static void RequestInterstitial(string adUnitId){
		requestedInterstitials.Add(adUnitId);
	}

	public static bool IsInterstitialReady(string adUnitId){
		return readyInterstitials.Contains(adUnitId);
	}

	public static void ShowInterstitial(string adUnitId){
		if(readyInterstitials.Remove(adUnitId)){
			if(InterstitialClosedEvent != null) InterstitialClosedEvent();
		}else{
			if(InterstitialShowFailedEvent != null) InterstitialShowFailedEvent();
		}
	}

	public static void RequestVideoInterstitial(string adUnitId){
		requestedVideos.Add(adUnitId);
	}

	public static bool IsVideoInterstitialReady(string adUnitId){
		return readyVideos.Contains(adUnitId);
	}

	public static void ShowVideoInterstitial(string adUnitId){
		if(readyVideos.Remove(adUnitId)){
			IsShowingVideo = true;
		}
	}

	public static void FillInterstitial(string adUnitId){
		readyInterstitials.Add(adUnitId);
		if(InterstitialReceivedEvent != null) InterstitialReceivedEvent();
	}

	public static void FillVideo(string adUnitId){
		readyVideos.Add(adUnitId);
		if(VideoInterstitialReceivedEvent != null) VideoInterstitialReceivedEvent();
	}

	public static void FinishVideo(bool completed){
		IsShowingVideo = false;
		if(VideoAdFinishedEvent != null) VideoAdFinishedEvent(completed ? "true" : "false");
		if(VideoInterstitialClosedEvent != null) VideoInterstitialClosedEvent();
	}
}
