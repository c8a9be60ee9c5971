using UnityEngine;
using System;
using System.Text;

/// <summary>
/// A car's acceleration time and top speed. Saved as "accelTime,maxSpeed", each in DataProperty's form.
/// </summary>
[Serializable]
public class DrivetrainData : IAppendable
{
    private const char saveSeparator = ',';

    public DataProperty accelTime;
    public DataProperty maxSpeed;

    /// <summary>
    /// Finishes every upgrade whose time ran out; true when any did.
    /// </summary>
    public bool CheckUpgrades()
    {
        bool finished = false;
        if (accelTime.IsUpgradeFinishPending())
        {
            accelTime.FinishUpgrade();
            finished = true;
        }
        if (maxSpeed.IsUpgradeFinishPending())
        {
            maxSpeed.FinishUpgrade();
            finished = true;
        }
        return finished;
    }

    public DrivetrainParams GetCurrentParams()
    {
        DrivetrainParams result = new DrivetrainParams();
        result.accelTime = accelTime.CurrentFloatValue;
        result.maxSpeed = maxSpeed.CurrentFloatValue;
        return result;
    }

    /// <summary>
    /// Half the upgrades go to acceleration, the rest (and any overflow) to top speed.
    /// </summary>
    public DrivetrainParams GetRandomParams(int upgradeCount)
    {
        int accelLevel = Mathf.Clamp(upgradeCount / 2, 0, accelTime.LevelCount - 1);
        int speedLevel = Mathf.Clamp(upgradeCount - accelLevel, 0, maxSpeed.LevelCount - 1);
        DrivetrainParams result = new DrivetrainParams();
        result.accelTime = accelTime.GetFloatValueForLevel(accelLevel);
        result.maxSpeed = maxSpeed.GetFloatValueForLevel(speedLevel);
        return result;
    }

    public int GetUpgradeCount()
    {
        return accelTime.currLevel + maxSpeed.currLevel;
    }

    public bool IsFullyUpgraded()
    {
        return !accelTime.HasNextLevel && !maxSpeed.HasNextLevel;
    }

    public int LongestUpgradeDelay
    {
        get { return Mathf.Max(accelTime.UpgradeSecondsLeft, maxSpeed.UpgradeSecondsLeft); }
    }

    public StringBuilder AppendTo(StringBuilder builder)
    {
        return builder.AppendExtended(accelTime).Append(saveSeparator).AppendExtended(maxSpeed);
    }

    public void Load(string data, int version)
    {
        string[] parts = data.Split(saveSeparator);
        accelTime.Load(parts[0]);
        maxSpeed.Load(parts[1]);
    }
}
