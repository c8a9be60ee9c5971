// Stand-in for the Google Analytics V3 plug-in: sends nothing; keeps what it is told so a test can
// read it (the latest tracker is GoogleAnalyticsV3.instance).
using System.Collections.Generic;

public class GoogleAnalyticsV3
{
	public static GoogleAnalyticsV3 instance;

	public readonly List<string> screens = new List<string>();
	public bool trackerInitialized;
	public bool sessionStarted;

	public static GoogleAnalyticsV3 GetNewInstance(){
		instance = new GoogleAnalyticsV3();
		return instance;
	}

	public void InitializeStandardTracker(){
		trackerInitialized = true;
	}

	public void StartSession(){
		sessionStarted = true;
	}

	public void LogScreen(string title){
		screens.Add(title);
	}
}
