/*
 * Tracks achievement completion and reward claiming, and keeps all of it in PlayerPrefs. Init must
 * run first: it builds a map of the serialized achievements array keyed by ID, then restores the
 * saved state. Game code reports progress through the Check and counter methods. These compare
 * counts from DataManager's car and chapter managers, or from two stored counters, against fixed
 * tiers, and pass each tier reached to CompleteAchievement. A completion raises
 * AchievementCompleted and rewrites the whole save string, and claiming pays out every completed,
 * unclaimed achievement at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

public class AchievementManager : MonoBehaviour
{
    /// <summary>
    /// Holds the combined achievement string. The two counters below have their own keys and are
    /// written on every change.
    /// </summary>
    private const string prefsKey = "Achievs";
    private const string noDamageRacesPrefsKey = "NoDamageRaces";
    private const string goldCollectedPrefsKey = "GoldCollected";
    /// <summary>
    /// Written as the first field of the save string and passed to each Achievement.Load along with
    /// that achievement's data.
    /// </summary>
    private const int version = 1;
    /// <summary>
    /// Separates achievement entries, while the secondary separator splits an entry's ID from its
    /// data. Load splits on both characters, so an achievement's own saved text must contain
    /// neither, or it is cut short.
    /// </summary>
    private const char mainSeparator = '.';
    private const char secondarySeparator = ';';
    
    public static event Action<AchievementID> AchievementCompleted;
    public static event Action AchievementsClaimed;
    
    /// <summary>
    /// Built by Init and null before then, so every other method needs Init to have run.
    /// </summary>
    private Dictionary<AchievementID, Achievement> achievMap;
    public Achievement[] achievements;
    private int noDamageRacesCount;
    private int collectedGold;
	
    public void Init()
    {
        achievMap = new Dictionary<AchievementID, Achievement>();
        foreach(Achievement achiev in achievements)
        {
            achiev.Init();
            // Dictionary.Add throws on a duplicate key, so each achievement in the array needs a
            // distinct id.
            achievMap.Add(achiev.id, achiev);
        }

        // Load runs after the map is built because it looks up saved entries by ID.
        Load();
    }
	
    public int Count
    {
        get { return achievements.Length; }
    }
	
    public void CheckForCars()
    {
        CarDataManager carData = DataManager.Instance.carDataManager;
        int count = carData.GetOwnedCarCount();
        // Every tier reached is requested on each call, not just the newest one.
        // CompleteAchievement only raises the event and saves when TryCompleting returns true.
        if(count >= 3)
        {
            CompleteAchievement(AchievementID.OwnedCars1);
        }
        if(count >= 5)
        {
            CompleteAchievement(AchievementID.OwnedCars2);
        }
    }
	
    public void CheckForUpgrades()
    {
        CarDataManager carData = DataManager.Instance.carDataManager;
        int count = carData.GetFullyUpgradedCarCount();
        if(count >= 1)
        {
            CompleteAchievement(AchievementID.FullyUpgraded1);
        }
        if(count >= 3)
        {
            CompleteAchievement(AchievementID.FullyUpgraded2);
        }
        if(count >= 5)
        {
            CompleteAchievement(AchievementID.FullyUpgraded3);
        }
    }
	
    public void CheckForTrophies()
    {
        ChapterDataManager chapterData = DataManager.Instance.chapterDataManager;
        int count = chapterData.GetGoldTrophyCount();
        if(count >= 6)
        {
            CompleteAchievement(AchievementID.GoldTrophies1);
        }
        if(count >= 12)
        {
            CompleteAchievement(AchievementID.GoldTrophies2);
        }
        if(count >= 24)
        {
            CompleteAchievement(AchievementID.GoldTrophies3);
        }
    }
	
    public void IncrementNoDamageRaces()
    {
        // Example: a count going from 5 to 6 requests tiers 1, 2 and 3.
        noDamageRacesCount++;
        if(noDamageRacesCount >= 1)
        {
            CompleteAchievement(AchievementID.RacesWithoutDamage1);
        }
        if(noDamageRacesCount >= 3)
        {
            CompleteAchievement(AchievementID.RacesWithoutDamage2);
        }
        if(noDamageRacesCount >= 6)
        {
            CompleteAchievement(AchievementID.RacesWithoutDamage3);
        }
        if(noDamageRacesCount >= 12)
        {
            CompleteAchievement(AchievementID.RacesWithoutDamage4);
        }
        if(noDamageRacesCount >= 24)
        {
            CompleteAchievement(AchievementID.RacesWithoutDamage5);
        }

        // Saved on every call, even when no tier is reached, so the count survives a restart.
        PlayerPrefs.SetInt(noDamageRacesPrefsKey, noDamageRacesCount);
        PlayerPrefs.Save();
    }

    public void AddGoldCollected(int gold)
    {
        // Gold accumulates as an int. For example, a total of 2,500,000 reaches EarnedGold1 only.
        collectedGold += gold;
        if(collectedGold >= 1000000)
        {
            CompleteAchievement(AchievementID.EarnedGold1);
        }
        if(collectedGold >= 3000000)
        {
            CompleteAchievement(AchievementID.EarnedGold2);
        }

        PlayerPrefs.SetInt(goldCollectedPrefsKey, collectedGold);
        PlayerPrefs.Save();
    }

    public void CompleteAchievement(AchievementID achiev)
    {
        // Throws KeyNotFoundException for an ID that has no entry in the achievements array.
        bool hasCompleted = achievMap[achiev].TryCompleting();

        if(hasCompleted)
        {
            if(AchievementCompleted != null) AchievementCompleted(achiev);
            // Saves only when TryCompleting reported a change.
            Save();
        }
    }
	
    public Reward GetTotalUnclaimedReward()
    {
        Reward result = new Reward();
        // Sums rewards with Reward's + operator, starting from a new Reward, so with nothing
        // unclaimed the result is that starting value.
        foreach(Achievement achiev in achievements)
        {
            if(achiev.completed && !achiev.rewardClaimed)
            {
                result += achiev.GetReward();
            }
        }

        return result;
    }

    public void MarkRewardsClaimed()
    {
        foreach(Achievement achiev in achievements)
        {
            if(achiev.completed && !achiev.rewardClaimed)
            {
                achiev.MarkRewardClaimed();
            }
        }

        // Raised and saved even when nothing was unclaimed.
        if(AchievementsClaimed != null) AchievementsClaimed();

        Save();
    }
	
    public bool HasAnyUnclaimed()
    {
        bool hasUnclaimed = false;
        foreach(Achievement achiev in achievements)
        {
            if(achiev.completed && !achiev.rewardClaimed)
            {
                hasUnclaimed = true;
                break;
            }
        }

        return hasUnclaimed;
    }
    
    public void Save()
    {
        //version.mainseparator.achievID;achievIdProgress;achievId2;achievid2progress.
        StringBuilder sb = new StringBuilder();
        sb.Append(version).Append(mainSeparator);
        // Dictionary order is not fixed, but Load matches entries by ID, so the order does not
        // matter. The output looks like 1.0;X.1;Y, where X and Y are each achievement's appended
        // text.
        foreach(KeyValuePair<AchievementID, Achievement> pair in achievMap)
        {
            sb.Append((int)pair.Key).Append(secondarySeparator);
            sb.AppendExtended(pair.Value).Append(mainSeparator);
        }

        sb.RemoveLast(); //remove the last seperator
        PlayerPrefs.SetString(prefsKey, sb.ToString());
        PlayerPrefs.Save();
    }
	
    public void Load()
    {
        // GetString returns an empty string when the key is missing, and then all achievements
        // keep their Init state.
        string data = PlayerPrefs.GetString(prefsKey);

        if(!string.IsNullOrEmpty(data))
        {
            try
            {
                string[] splitAchievs = data.Split(mainSeparator);
			
                // Field 0 is the save format version.
                int savedVersion = int.Parse(splitAchievs[0]);
	    		
                for(int i = 1; i < splitAchievs.Length; i++)
                {
                    string[] achievInfo = splitAchievs[i].Split(secondarySeparator);
                    int achiev;
                    // An entry whose ID does not parse is skipped.
                    if(int.TryParse(achievInfo[0], out achiev))
                    {
                        AchievementID achievId = (AchievementID)achiev;
                        // An ID that is not in the map, or an entry with no ';', throws here. The
                        // catch below then ends the loop, so later entries keep their Init state.
                        achievMap[achievId].Load(savedVersion, achievInfo[1]);
                    }
                    else
                    {
                    }
                }
            }
            catch(Exception)
            {
            }
        }
        else
        {
        }
		
        // The counters are read outside the try, so they still load if the achievement string
        // fails to parse.
        collectedGold = PlayerPrefs.GetInt(goldCollectedPrefsKey, 0);
		
        noDamageRacesCount = PlayerPrefs.GetInt(noDamageRacesPrefsKey, 0);
    }
}
