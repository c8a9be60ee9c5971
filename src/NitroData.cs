using UnityEngine;
using System;
using System.Text;

/// <summary>
/// A car's nitro top speed and tank count. Saved as "maxSpeed,tanks", each in DataProperty's form.
/// </summary>
[Serializable]
public class NitroData : IAppendable
{
    private const char saveSeparator = ',';

    public DataProperty maxSpeed;
    public DataProperty tanks;

    /// <summary>
    /// Finishes every upgrade whose time ran out; true when any did.
    /// </summary>
    public bool CheckUpgrades()
    {
        bool finished = false;
        if (maxSpeed.IsUpgradeFinishPending())
        {
            maxSpeed.FinishUpgrade();
            finished = true;
        }
        if (tanks.IsUpgradeFinishPending())
        {
            tanks.FinishUpgrade();
            finished = true;
        }
        return finished;
    }

    public NitroParams GetCurrentParams()
    {
        NitroParams result = new NitroParams();
        result.tanks = tanks.CurrentValue;
        return result;
    }

    /// <summary>
    /// Half the upgrades go to top speed, the rest (and any overflow) to tanks.
    /// </summary>
    public NitroParams GetRandomParams(int upgradeCount)
    {
        int speedLevel = Mathf.Clamp(upgradeCount / 2, 0, maxSpeed.LevelCount - 1);
        int tankLevel = Mathf.Clamp(upgradeCount - speedLevel, 0, tanks.LevelCount - 1);
        NitroParams result = new NitroParams();
        result.tanks = tanks.GetValueForLevel(tankLevel);
        return result;
    }

    public int GetUpgradeCount()
    {
        return maxSpeed.currLevel + tanks.currLevel;
    }

    public bool IsFullyUpgraded()
    {
        return !maxSpeed.HasNextLevel && !tanks.HasNextLevel;
    }

    public int LongestUpgradeDelay
    {
        get { return Mathf.Max(maxSpeed.UpgradeSecondsLeft, tanks.UpgradeSecondsLeft); }
    }

    public StringBuilder AppendTo(StringBuilder builder)
    {
        return builder.AppendExtended(maxSpeed).Append(saveSeparator).AppendExtended(tanks);
    }

    public void Load(string data, int version)
    {
        string[] parts = data.Split(saveSeparator);
        maxSpeed.Load(parts[0]);
        tanks.Load(parts[1]);
    }
}
