using UnityEngine;
using System;

/// <summary>
/// One map of a game mode. The best finishing position (zero-based, -1 for none) is saved under
/// "chapter_mode_map_Best".
/// </summary>
[Serializable]
public class MapData
{
    public string name;
    public string scene;
    public Price costToPlay;
    public int laps;
    public int racers;
    /// <summary>
    /// By zero-based finishing position.
    /// </summary>
    public Reward[] rewards;
    [NonSerialized]
    public GameModeData parent;

    private int bestPosition = -1;

    public int BestPosition
    {
        get { return bestPosition; }
    }

    private string SaveKey
    {
        get { return parent.parent.name + "_" + parent.name + "_" + name + "_Best"; }
    }

    internal void Init(GameModeData mode)
    {
        parent = mode;
        bestPosition = PlayerPrefs.GetInt(SaveKey, -1);
    }

    /// <summary>
    /// Keeps the better of this and the saved position.
    /// </summary>
    public void RecordPosition(int position)
    {
        if (position >= 0 && (bestPosition == -1 || position < bestPosition))
        {
            bestPosition = position;
            PlayerPrefs.SetInt(SaveKey, bestPosition);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// An empty reward past the table.
    /// </summary>
    public Reward GetReward(int position)
    {
        if (position >= 0 && position < rewards.Length)
        {
            return rewards[position];
        }
        return new Reward();
    }
}
