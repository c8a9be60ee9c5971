using System.Collections.Generic;

/// <summary>
/// The race being played: map, player, opponents, and after the player's finish the position and
/// reward.
/// </summary>
public class RaceData
{
    public static RaceData current;

    public MapData map;
    public RacePlayerData player;
    public List<RacePlayerData> opponents = new List<RacePlayerData>();
    public int position = -1;
    public Reward reward;
    /// <summary>
    /// Set when the race scene was started without the menu.
    /// </summary>
    public bool debug;

    public RaceData(MapData map, RacePlayerData player)
    {
        this.map = map;
        this.player = player;
    }

    public static bool IsCurrentFinished()
    {
        return current != null && current.position >= 0;
    }

    public static bool IsDebug()
    {
        return current != null && current.debug;
    }
}
