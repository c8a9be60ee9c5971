using System;

/// <summary>
/// A chapter and its game modes.
/// </summary>
[Serializable]
public class ChapterData
{
    public string name;
    public GameModeData[] modes;

    /// <summary>
    /// Sets the parents of modes and maps and loads their saved state.
    /// </summary>
    public void Init()
    {
        foreach (GameModeData mode in modes)
        {
            mode.Init(this);
        }
    }

    public bool CanUnlockAnyModes(int level)
    {
        foreach (GameModeData mode in modes)
        {
            if (!mode.isUnlocked && mode.unlockLevel <= level)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Null when the chapter has no such mode.
    /// </summary>
    public GameModeData GetGameMode(GameMode gameMode)
    {
        foreach (GameModeData mode in modes)
        {
            if (mode.mode == gameMode)
            {
                return mode;
            }
        }
        return null;
    }
}
