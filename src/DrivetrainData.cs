/*
 * Holds a car's acceleration-time and top-speed properties, finishes their due upgrades and saves
 * both as one comma-joined string. CheckUpgrades looks at both properties, so both can finish in
 * one call.
 */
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
        return new DrivetrainParams();
    }

    public DrivetrainParams GetRandomParams(int upgradeCount)
    {
        return new DrivetrainParams();
    }

    public int GetUpgradeCount()
    {
        // The sum of both current levels: levels 2 and 3 count as 5 upgrades.
        return accelTime.currLevel + maxSpeed.currLevel;
    }

    public bool IsFullyUpgraded()
    {
        return !accelTime.HasNextLevel && !maxSpeed.HasNextLevel;
    }

    public int LongestUpgradeDelay
    {
        // The drivetrain waits on the slower of its two timers: 30 and 90 seconds left give 90.
        get { return Mathf.Max(accelTime.UpgradeSecondsLeft, maxSpeed.UpgradeSecondsLeft); }
    }

    public StringBuilder AppendTo(StringBuilder builder)
    {
        // Order must match Load: accelTime first, then maxSpeed.
        return builder.AppendExtended(accelTime).Append(saveSeparator).AppendExtended(maxSpeed);
    }

    public void Load(string data, int version)
    {
        string[] parts = data.Split(saveSeparator);
        // parts[0] and parts[1] follow the order AppendTo writes.
        accelTime.Load(parts[0]);
        maxSpeed.Load(parts[1]);
    }
}
