using UnityEngine;
using System;

/// <summary>
/// One game mode of a chapter. isUnlocked and isNew are saved under "chapter_mode_Unlocked" and
/// "chapter_mode_New"; the serialized values are the defaults.
/// </summary>
[Serializable]
public class GameModeData
{
    public string name;
    public GameMode mode;
    public int unlockLevel;
    public bool isUnlocked;
    public bool isNew;
    public MapData[] maps;
    [NonSerialized]
    public ChapterData parent;

    private string SaveKey
    {
        get { return parent.name + "_" + name; }
    }

    internal void Init(ChapterData chapter)
    {
        parent = chapter;
        isUnlocked = PlayerPrefs.GetInt(SaveKey + "_Unlocked", isUnlocked.ToBit()) == 1;
        isNew = PlayerPrefs.GetInt(SaveKey + "_New", isNew.ToBit()) == 1;
        foreach (MapData map in maps)
        {
            map.Init(this);
        }
    }

    /// <summary>
    /// A newly unlocked mode is marked new.
    /// </summary>
    public void Unlock()
    {
        isUnlocked = true;
        isNew = true;
        Save();
    }

    public void SetNotNew()
    {
        isNew = false;
        Save();
    }

    private void Save()
    {
        PlayerPrefs.SetInt(SaveKey + "_Unlocked", isUnlocked.ToBit());
        PlayerPrefs.SetInt(SaveKey + "_New", isNew.ToBit());
        PlayerPrefs.Save();
    }
}
