/*
 * Describes one upgradable stat as parallel per-level arrays of values, costs and upgrade times,
 * with a current level starting at 0 and an optional timed upgrade in progress. Callers start an
 * upgrade, poll IsUpgradeFinishPending and then call FinishUpgrade; the level only changes when
 * the upgrade finishes. The float views divide by the virtual Factor, and AppendTo and Load
 * convert the level and timer to and from text.
 */
using UnityEngine;
using System;
using System.Text;

[Serializable]
public class DataProperty : IAppendable
{
    /// <summary>
    /// Differs from CarData's ';' so that this text can sit inside the car's save string.
    /// </summary>
    const char saveSeparator = '|';
    public int[] levelCosts = new int[1];
    public int[] levelValues = new int[1];
    public int[] levelUpgradeTimes = new int[1];
    /// <summary>
    /// An index into levelValues. levelCosts and levelUpgradeTimes are read at currLevel + 1,
    /// clamped to their own lengths.
    /// </summary>
    public int currLevel;
    private bool isUpgrading;
    private DateTime upgradeEndTime;
	
    public bool HasLevels
    {
        get { return levelValues.Length > 1; }
    }

    public bool HasNextLevel
    {
        get { return currLevel + 1 < levelValues.Length; }
    }

    public int LevelCount
    {
        get{ return levelValues.Length;}
    }
	
    public int CurrentValue
    {
        get{return levelValues[currLevel];}
    }
    public float CurrentFloatValue
    {
        // Rounded to two decimals. For example, a value of 1234 with a Factor of 100 gives 12.34.
        get{return RoundToCentesimal(levelValues[currLevel]/Factor);}
    }
	
    public int NextValue
    {
        // Clamped, so at the top level the next value equals the current one.
        get { return levelValues[Mathf.Clamp(currLevel + 1, 0, levelValues.Length - 1)]; }
    }
    public float NextFloatValue
    {
        get { return RoundToCentesimal(levelValues[Mathf.Clamp(currLevel + 1, 0, levelValues.Length - 1)]/Factor); }
    }
	
    public int MaxValue
    {
        get { return levelValues[levelValues.Length-1]; }
    }
    public float MaxFloatValue
    {
        get { return RoundToCentesimal(levelValues[levelValues.Length-1]/Factor); }
    }
	
    public int NextCost
    {
        get { return levelCosts[Mathf.Clamp(currLevel + 1, 0, levelCosts.Length - 1)]; }
    }
	
    public int NextSkipCost
    {
        // Levels 0 and 1 give the same cost, since the level below is floored at 0.
        get { return Helper.NthPowerOfTwo(Math.Max(currLevel - 1, 0)) * 12; }
    }
	
    public int NextDelay
    {
        get { return levelUpgradeTimes[Mathf.Clamp(currLevel + 1, 0, levelUpgradeTimes.Length - 1)]; }
    }
	
    public float Progress
    {
        // Example: 5 levels at currLevel 2 gives 0.5. The denominator is at least 1, so a
        // single-level property gives 0.
        get { return ((float)currLevel)/Mathf.Max(levelValues.Length - 1, 1); }
    }	
    public float NextProgress
    {
        get { return Mathf.Clamp01(((float)(currLevel+1))/Mathf.Max(levelValues.Length - 1, 1)); }
    }
    public float ParamToCurrentFactor(float param)
    {
        return param/CurrentValue;
    }
	
    protected float RoundToCentesimal(float val)
    {
        return Mathf.RoundToInt(val * 100f)/100f;
    }

    public virtual string ParamToCurrentString(int param, string suffix = null)
    {
        return param + suffix + "/" + CurrentValue + suffix;
    }
	
    public virtual string ParamToNextString(int param, string suffix = null)
    {
        return param + suffix + "/" + NextValue + suffix;
    }

    public virtual string CurrentToMaxString(string suffix = null)
    {
        return CurrentValue + suffix + "/" + MaxValue + suffix;
    }
	
    public virtual string ValueString(string suffix = null)
    {
        return CurrentValue + suffix;
    }
	
    public virtual string NextValueString(string suffix = null)
    {
        return NextValue + suffix;
    }
	
    protected virtual float Factor 
    { 
        get { return 1f; } 
    }
	
    public int GetValueForLevel(int level)
    {
        return levelValues[level];
    }
	
    public float GetFloatValueForLevel(int level)
    {
        return levelValues[level]/Factor;
    }
	
    public void StartUpgrade()
    {
        isUpgrading = true;
        // Only sets the timer; currLevel rises in FinishUpgrade.
        upgradeEndTime = DateTime.Now.AddSeconds(NextDelay);
    }
	
	
    public void FinishUpgrade()
    {
        isUpgrading = false;
        upgradeEndTime = DateTime.Now;
        // Not bounds-checked, so callers must only finish an upgrade when a next level exists.
        currLevel++;
    }
	
    public void FullUpgrade()
    {
        isUpgrading = false;
        upgradeEndTime = DateTime.Now;
        currLevel = levelValues.Length - 1;
    }
	
    public int UpgradeSecondsLeft
    {
        get
        {
            float seconds = Mathf.Clamp((float)(upgradeEndTime - DateTime.Now).TotalSeconds, 0f, int.MaxValue);
            return Mathf.FloorToInt(seconds);
        }
    }
	
    public bool IsUpgrading()
    {
        return isUpgrading;
    }
	
    public bool IsUpgradeFinishPending()
    {
        return isUpgrading && (UpgradeSecondsLeft <= 0);
    }

    public StringBuilder AppendTo(StringBuilder builder)
    {
        // The format is level|ticks, with 0 ticks meaning no upgrade is running, for example 2|0.
        builder.Append(currLevel).Append(saveSeparator);
        builder.Append(isUpgrading ? upgradeEndTime.Ticks : 0);
        return builder;
    }
    
    public void Load(string saveString)
    {
        string[] data = saveString.Split(saveSeparator);
        currLevel = int.Parse(data[0]);
        isUpgrading = data[1] != "0";
        // With no upgrade running, the end time is set to now, so UpgradeSecondsLeft reads 0.
        upgradeEndTime = isUpgrading ? new DateTime(long.Parse(data[1])) : DateTime.Now;
    }
}
