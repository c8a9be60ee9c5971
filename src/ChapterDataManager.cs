/*
 * Holds the chapters and a saved choice of default chapter. Default reads the saved index and
 * clamps it into range, so an index larger than the array still yields a chapter, and setting it
 * stores the given chapter's index. Init loads each map's best position, so it runs before
 * GetGoldTrophyCount can count anything.
 */
using UnityEngine;
using System;

/// <summary>
/// Holds the chapters. The chapter last picked is saved as its index under "DefaultChapter".
/// </summary>
public class ChapterDataManager : MonoBehaviour
{
    private const string defaultKey = "DefaultChapter";

    public ChapterData[] chapters;

    public ChapterData this[int index]
    {
        get { return chapters[index]; }
    }

    public int Count
    {
        get { return chapters.Length; }
    }

    public ChapterData Default
    {
        // With three chapters, a saved 7 clamps to 2 and reads the last chapter.
        get { return chapters[Mathf.Clamp(PlayerPrefs.GetInt(defaultKey, 0), 0, chapters.Length - 1)]; }
        set
        {
            // A chapter not in the array gives IndexOf -1, which Max turns into 0, the first
            // chapter.
            PlayerPrefs.SetInt(defaultKey, Mathf.Max(Array.IndexOf(chapters, value), 0));
            PlayerPrefs.Save();
        }
    }

    public bool HasDefaultChapter()
    {
        // True once Default was set, even though the getter falls back to index 0 without it.
        return PlayerPrefs.HasKey(defaultKey);
    }

    public void Init()
    {
        foreach (ChapterData chapter in chapters)
        {
            chapter.Init();
        }
    }

    /// <summary>
    /// Maps won in 1st place.
    /// </summary>
    public int GetGoldTrophyCount()
    {
        int count = 0;
        foreach (ChapterData chapter in chapters)
        {
            foreach (GameModeData mode in chapter.modes)
            {
                foreach (MapData map in mode.maps)
                {
                    // BestPosition is zero-based with -1 for none, so 0 means a first place.
                    if (map.BestPosition == 0) count++;
                }
            }
        }
        return count;
    }
}
