/*
 * Holds one car's saved state: ownership, unlocking, damage and timed repair, stat upgrades and
 * paint choices. It turns that state into CarParams snapshots, either for the player's car or for
 * randomized opponents. Load must run before use. It calls Init to build the stat lookup and
 * refill the shared random-paint pools, then parses the semicolon-separated save string. Methods
 * that change state call Save, which rewrites the whole string in the field order Load reads.
 * Repair and upgrade timers are stored as DateTime end times and turned into remaining seconds on
 * demand, and Refresh settles any that have expired.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// A value snapshot of a car's stats and looks, holding a reference back to its CarData.
/// </summary>
public struct CarParams
{
    public string prefabName;
    public string displayName;
    public CarData data;
    public int currentHitPoints;
    public int hitPoints;
    public DrivetrainParams dtParams;
    public NitroParams nitroParams;
    public int upgradeCount;
    public Color color;
    public Color decalColor;
    public Texture decal;
	
    public CarParams(CarData data, string prefabName, string displayName, int hitPoints, int currentHitPoints,
                     DrivetrainParams dtParams, NitroParams nitroParams, int upgradeCount,
                     Color color, Color decalColor, Texture decal)
    {
        this.data = data;
        this.prefabName = prefabName;
        this.displayName = displayName;
        this.hitPoints = hitPoints;
        this.currentHitPoints = currentHitPoints;
        this.dtParams = dtParams;
        this.nitroParams = nitroParams;
        this.upgradeCount = upgradeCount;
        this.color = color;
        this.decalColor = decalColor;
        this.decal = decal;
    }
}

public class CarData : MonoBehaviour
{
    private const char saveSeparator = ';';

    private const int saveVersion = 1;
	
    public CarModel model;
    public string displayName;
    public string prefabPath;
    public string picPath;
    public string saveKey;
    public string PurchaseId;
    public string upgradePurchaseId;
	
    public bool isOwned;
    public bool isNew;
    public Price buyCost;
	
    public bool isUnlocked;
    public int unlockLevel;
    public Price unlockCost;
	
    /// <summary>
    /// Whether a repair is running. RepairDelay alone reads 0 both for an expired repair and for no
    /// repair at all.
    /// </summary>
    private bool repairDelayActive;
    private DateTime repairDelayEndTime;
    /// <summary>
    /// Remaining repair seconds, computed from the stored end time against DateTime.Now, clamped at
    /// 0 and floored. For example, 90.7 seconds left reads as 90. The setter stores now plus the
    /// given seconds, so only the end time is kept.
    /// </summary>
    public int RepairDelay
    {
        get 
        {
            float seconds = Mathf.Clamp((float)(repairDelayEndTime - DateTime.Now).TotalSeconds, 0f, int.MaxValue);
            return Mathf.FloorToInt(seconds);
        }
        set
        {
            repairDelayEndTime = DateTime.Now.AddSeconds(value);
        }
    }
    public int repairMinutes;
    public int repairSkipVIPs;

    /// <summary>
    /// Its level sets the car's maximum HP, which is the ceiling for currentHitPointsForPlayer.
    /// </summary>
    public IntDataProperty hitPoints;
	
    /// <summary>
    /// The player's remaining HP between races. RemainingPlayerHitpoints is the way to change it
    /// with clamping and saving.
    /// </summary>
    public int currentHitPointsForPlayer;
	
    public DrivetrainData dtData;
    public NitroData nitroData;
	
    /// <summary>
    /// Maps each upgradable stat to its DataProperty. It is built in Init, so lookups before Load
    /// throw NullReferenceException, and a stat type with no entry throws KeyNotFoundException.
    /// </summary>
    public Dictionary<CarStatType, DataProperty> upgradables;
	
    private void Init()
    {
        upgradables = new Dictionary<CarStatType, DataProperty>() {
            {CarStatType.HitPoints, hitPoints},
            {CarStatType.Acceleration, dtData.accelTime},
            {CarStatType.MaxSpeed, dtData.maxSpeed},
            {CarStatType.NitroSpeed, nitroData.maxSpeed},
            {CarStatType.NitroAmount, nitroData.tanks},
        };

        // The pools are static, so all CarData instances share them and each Load overwrites them
        // with this car's lists.
        _tempColors = (Color[])colors.Clone();
        _tempDecals = (Texture[])decals.Clone();
        _tempDecalsColors = (Color[])decalsColors.Clone();
    }
	
    public void Refresh(bool shouldCheckUpgrades = true)
    {
        // An expired repair is finished here. Less than one whole second left reads as 0 and
        // counts as expired.
        if(HasRepairDelay() && RepairDelay < 1)
        {
            FinishRepair();
        }
		
        // Load passes false, so reading a save does not trigger achievement checks or another
        // save.
        if(shouldCheckUpgrades)
        {
            CheckUpgrades();
        }
    }
	
    public DataProperty GetStatData(CarStatType statType)
    {
        return upgradables[statType];
    }
	
    public bool CanUpgradeStat(CarStatType statType)
    {
        return upgradables[statType].HasNextLevel;
    }
	
    public bool IsUnlocked
    {
        get { return isUnlocked; }
    }
	
    public bool IsOwned
    {
        get { return isOwned; }
    }
	
    public bool HasUpgradeDelay()
    {
        return LongestUpgradeDelay > 0;
    }
	
    public bool HasRepairDelay()
    {
        return repairDelayActive;
    }
	
    /// <summary>
    /// Returns the smaller of the two running timers and ignores one that is at 0. For example, no
    /// upgrade and 120 s of repair gives 120, and both at 0 gives 0.
    /// </summary>
    public int GetShorterDelay()
    {
        int upgr = LongestUpgradeDelay;
        int rep = RepairDelay;
		
        if(upgr > 0 && rep > 0)
        {
            return Math.Min(upgr, rep);
        }
        if(upgr > 0)
        {
            return upgr;
        }
        if(rep > 0)
        {
            return rep;
        }

        return 0;
    }

    #region Repair
	
    public int RemainingPlayerHitpoints
    {
        get { return currentHitPointsForPlayer; }
        set 
        {
            // Clamped to between 0 and the current max HP. Reaching 0 with no repair running
            // starts one, which saves. Any other value just saves.
            currentHitPointsForPlayer = Mathf.Clamp(value, 0, hitPoints.CurrentValue);
            if(currentHitPointsForPlayer == 0 && !HasRepairDelay()) StartRepair();
            else Save();
        }
    }
	
    public bool HasAnythingToRepair()
    {
        return hitPoints.CurrentValue > currentHitPointsForPlayer;
    }
	
    public bool CanRepair()
    {
        return isOwned && HasAnythingToRepair() && !HasRepairDelay();
    }
	
    public Price GetRepairPrice()
    {
        // Example: max HP 200 with 50 left gives a factor of 0.75, so the price is floor(1500 ×
        // 0.75) = 1125 gold.
        int repairPrice = Mathf.FloorToInt(1500 * GetHPFactor());
        return Price.WithGold(repairPrice);
    }
	
    public int GetRepairTime()
    {
        // Scales the full repair time by the missing fraction. With repairMinutes 10 and a factor
        // of 0.75, the result is floor(600 × 0.75) = 450 seconds.
        return Mathf.FloorToInt((repairMinutes * 60) * GetHPFactor());
    }
	
    private int GetMissingHP()
    {
        return hitPoints.CurrentValue - currentHitPointsForPlayer;
    }
	
    private float GetHPFactor()
    {
        // The fraction of max HP that is missing: 0 at full health and 1 at zero HP.
        return 1f - (float)currentHitPointsForPlayer/hitPoints.CurrentValue;
    }
	
    public void SetPlayerHPToMax()
    {
        currentHitPointsForPlayer = hitPoints.CurrentValue;
        // Also ends a running repair, which saves. With no repair running, nothing is saved here.
        if(HasRepairDelay()) FinishRepair();
    }
	
    public Price GetRepairSkipPrice()
    {
        // Rounded up, so any damage with a nonzero repairSkipVIPs costs at least one.
        return Price.WithVip(Mathf.CeilToInt(repairSkipVIPs * GetHPFactor()));
    }
	
    public void StartRepair()
    {
        SetRepairDelay(GetRepairTime());
    }
	
    private void SetRepairDelay(int seconds)
    {
        repairDelayActive = true;
        RepairDelay = seconds;
        Save();
    }
	
    public void FinishRepair()
    {
        // HP is restored only when a repair was running, but the flag and timer are reset either
        // way.
        if(repairDelayActive)
        {
            currentHitPointsForPlayer = hitPoints.CurrentValue;
        }
        repairDelayActive = false;
        RepairDelay = 0;
        Save();
    }

    #endregion Repair

    #region Unlock and Buy
	
    public void Unlock()
    {
        isUnlocked = true;
        // A car with no buy price is bought as soon as it is unlocked, and Buy saves on its own.
        if(buyCost.HasNoPrices())
        {
            Buy();
        }
        else
        {
            Save();
        }
    }
	
    public void Buy()
    {
        // isOwned is set before the achievement check so that this car is counted.
        isOwned = true;
        isNew = true;
        Save();
        DataManager.Instance.achievementManager.CheckForCars();
    }
	
    public bool CanAutoUnlock(int playerLevel)
    {
        // An unlockLevel of -1 keeps the car out of level unlocking. For example, unlockLevel 5
        // unlocks at player level 5 or higher.
        return unlockLevel != -1 && unlockLevel <= playerLevel;
    }
	
	
    #endregion Unlock and Buy

    #region From data to params

    private int GetUpgradeCount()
    {
        // The sum of all stat levels. Levels start at 0, so a car with no upgrades gives 0.
        return hitPoints.currLevel + dtData.GetUpgradeCount() + nitroData.GetUpgradeCount();
    }
	
    public CarParams GetCurrentParams()
    {
        return new CarParams(this, prefabPath, displayName, hitPoints.CurrentValue, currentHitPointsForPlayer, 
                             dtData.GetCurrentParams(), nitroData.GetCurrentParams(), GetUpgradeCount(),
                             CurrentPlayerColor, CurrentPlayerDecalColor, CurrentPlayerDecal);
    }

    public CarParams GetRandomParams()
    {
        // Keeps this car's current stats and HP but rolls an upgrade count from 0 to 23, because
        // Random.Range with ints excludes its upper bound.
        return new CarParams(this, prefabPath, displayName, hitPoints.CurrentValue, currentHitPointsForPlayer,
                             dtData.GetCurrentParams(), nitroData.GetCurrentParams(), UnityEngine.Random.Range(0, 16+8),
                             GetRandomColor(), GetRandomDecalColor(), GetRandomDecal());
    }
	
    public CarParams GetRandomParams(int upgradeCount)
    {
        int remainingUpgrades = upgradeCount;

        // Splits the upgrade budget: a fifth goes to HP, half of the rest to the drivetrain, and
        // the remainder to nitro. For example, 12 gives 2, 5 and 5. hpUpgrades is used as a level
        // index, so it must be within the HP levels.
        int hpUpgrades = remainingUpgrades / 5;
        remainingUpgrades -= hpUpgrades;
        int dtUpgrades = remainingUpgrades / 2;
        remainingUpgrades -= dtUpgrades;
        int nitrUpgrades = remainingUpgrades;

        int hp = hitPoints.GetValueForLevel(hpUpgrades);
        
        // The opponent starts at full HP for its level.
        return new CarParams(this, prefabPath, displayName, hp, hp, dtData.GetRandomParams(dtUpgrades),
                             nitroData.GetRandomParams(nitrUpgrades), upgradeCount,
                             GetRandomColor(), GetRandomDecalColor(), GetRandomDecal());
    }

    /// <summary>
    /// Draws without repeats from the shared pool, skipping the player's current color. Taken slots
    /// are marked magenta and the pool refills once every slot is taken. A real magenta entry in
    /// colors is therefore never drawn. A refilled pool with nothing else gives the player's color.
    /// </summary>
    private Color GetRandomColor()
    {
        // Refills only when every slot is either taken or holds the player's color.
        if(Array.TrueForAll(_tempColors, c => (c == Color.magenta) || (c == MenuControl.instance.chosenCar.CurrentPlayerColor)))
        {
            _tempColors = (Color[])colors.Clone();
            if(Array.TrueForAll(_tempColors, c => (c == Color.magenta) || (c == MenuControl.instance.chosenCar.CurrentPlayerColor))) return MenuControl.instance.chosenCar.CurrentPlayerColor;
        }
        Color tempColor;
        int index = UnityEngine.Random.Range(0, _tempColors.Length);
        // A miss on a taken slot recurses to try again, so draws need more attempts as the pool
        // empties.
        if((_tempColors[index] != Color.magenta) && (_tempColors[index] != MenuControl.instance.chosenCar.CurrentPlayerColor))
        {
            tempColor = _tempColors[index];
            _tempColors[index] = Color.magenta;
            return tempColor;
        }

        return GetRandomColor();
    }

    private Texture GetRandomDecal()
    {
        // Same scheme as GetRandomColor, but a null slot marks a taken decal, so a null entry in
        // decals is never drawn.
        if(Array.TrueForAll(_tempDecals, tex => (tex == null) || tex == MenuControl.instance.chosenCar.CurrentPlayerDecal))
        {
            _tempDecals = (Texture[])decals.Clone();
            if(Array.TrueForAll(_tempDecals, tex => (tex == null) || tex == MenuControl.instance.chosenCar.CurrentPlayerDecal)) return MenuControl.instance.chosenCar.CurrentPlayerDecal;
        }
        
        Texture tempTexture;
        int index = UnityEngine.Random.Range(0, _tempDecals.Length);
        if(_tempDecals[index] != null && _tempDecals[index] != MenuControl.instance.chosenCar.CurrentPlayerDecal)
        {
            tempTexture = _tempDecals[index];
            _tempDecals[index] = null;
            return tempTexture;
        }

        return GetRandomDecal();
    }
	
    private Color GetRandomDecalColor()
    {
        // Same scheme as GetRandomColor, compared against the player's decal color instead.
        if(Array.TrueForAll(_tempDecalsColors, c => (c == Color.magenta) || (c == MenuControl.instance.chosenCar.CurrentPlayerDecalColor)))
        {
            _tempDecalsColors = (Color[])decalsColors.Clone();
            if(Array.TrueForAll(_tempDecalsColors, c => (c == Color.magenta) || (c == MenuControl.instance.chosenCar.CurrentPlayerDecalColor))) return MenuControl.instance.chosenCar.CurrentPlayerDecalColor;
        }
        Color tempColor;
        int index = UnityEngine.Random.Range(0, _tempDecalsColors.Length);
        if((_tempDecalsColors[index] != Color.magenta) && (_tempDecalsColors[index] != MenuControl.instance.chosenCar.CurrentPlayerDecalColor))
        {
            tempColor = _tempDecalsColors[index];
            _tempDecalsColors[index] = Color.magenta;
            return tempColor;
        }

        return GetRandomDecalColor();
    }

    #endregion From data to params

    #region Load/Save
	
    public void Load()
    {
        // Init runs outside the try and before the empty-save check, so the lookup and pools exist
        // even for a car with no save.
        Init();

        try
        {
            string prefsString = PlayerPrefs.GetString(saveKey);

            if(!string.IsNullOrEmpty(prefsString))
            {
                // Any parse failure below is caught silently. Fields read before the failure keep
                // their loaded values, and the rest keep their previous ones.
                string[] data = prefsString.Split(saveSeparator);
                // The fields follow Save's order: version, owned, unlocked, repair end ticks or 0,
                // HP property, current HP, drivetrain, nitro, three paint indices, and the new
                // flag.
                int version = int.Parse(data[0]);
                isOwned = data[1] == "1";
                isUnlocked = data[2] == "1";
                repairDelayActive = data[3] != "0";
                // A nonzero field 3 is read as the repair end time in ticks.
                repairDelayEndTime = repairDelayActive ? new DateTime(long.Parse(data[3])) : DateTime.Now;
                hitPoints.Load(data[4]);
                // Clamped to the top HP level's value, not the current level's.
                currentHitPointsForPlayer = Mathf.Clamp(int.Parse(data[5]), 0, hitPoints.MaxValue);
                dtData.Load(data[6], version);
                nitroData.Load(data[7], version);
                // Indices are clamped into their arrays' ranges. For example, a saved 7 with 5
                // colors becomes 4.
                playerColorIndex = Mathf.Clamp(int.Parse(data[8]), 0, colors.Length - 1);
                playerdecalsColorsIndex = Mathf.Clamp(int.Parse(data[9]), 0, decalsColors.Length - 1);
                playerdecalsIndex = Mathf.Clamp(int.Parse(data[10]), 0, decals.Length - 1);
                // The new flag is optional, so a save with only 11 fields still loads and keeps
                // the current isNew.
                if(data.Length > 11)
                {
                    isNew = data[11] == "1";
                }

                // Settles an expired repair only, without the upgrade check.
                Refresh(false); //checks stuff
            }
            else
            {
                
            }
			
        }
        catch(Exception)
        {

        }
    }
	
    /// <summary>
    /// Passing false writes the key without flushing PlayerPrefs, which leaves the flush to the
    /// caller.
    /// </summary>
    public void Save(bool savePrefs = true)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(saveVersion).Append(saveSeparator);
        sb.Append(isOwned.ToBit()).Append(saveSeparator);
        sb.Append(isUnlocked.ToBit()).Append(saveSeparator);
        // Writes the end time's ticks only while a repair is running, and 0 otherwise, which Load
        // reads as no repair.
        sb.Append(HasRepairDelay() ? repairDelayEndTime.Ticks : 0).Append(saveSeparator);
        sb.AppendExtended(hitPoints).Append(saveSeparator);
        sb.Append(currentHitPointsForPlayer).Append(saveSeparator);
        // Each nested value's text must avoid ';', because Load splits the whole string on it.
        sb.AppendExtended(dtData).Append(saveSeparator);
        sb.AppendExtended(nitroData).Append(saveSeparator);
        sb.Append(playerColorIndex).Append(saveSeparator);
        sb.Append(playerdecalsColorsIndex).Append(saveSeparator);
        sb.Append(playerdecalsIndex).Append(saveSeparator);
        sb.Append(isNew.ToBit());

        PlayerPrefs.SetString(saveKey, sb.ToString());
        if(savePrefs)
        {
            PlayerPrefs.Save();
        }
    }

    #endregion Load/Save
	
    #region Upgrades
	
    public void ForceCheckAchievs()
    {
        DataManager.Instance.achievementManager.CheckForUpgrades();
    }
	
    private void CheckUpgrades()
    {
        // Uses the non-short-circuiting | so all three checks run even after one of them returns
        // true.
        bool hasFinishedSomething = hitPoints.IsUpgradeFinishPending() 
                                 | dtData.CheckUpgrades() | nitroData.CheckUpgrades();
        // Finishing an HP upgrade raises max HP and refills the player's HP to the new maximum.
        if(hitPoints.IsUpgradeFinishPending()) 
        {
            hitPoints.FinishUpgrade();
            SetPlayerHPToMax();
        }

        // The achievement check and the save only happen when some upgrade finished.
        if(hasFinishedSomething)
        {
            DataManager.Instance.achievementManager.CheckForUpgrades();
            Save();
        }
    }	
	
    public int LongestUpgradeDelay
    {
        get 
        {
            // The longest remaining time across all upgradable stats, or 0 when none is running.
            return Mathf.Max(hitPoints.UpgradeSecondsLeft, dtData.LongestUpgradeDelay, nitroData.LongestUpgradeDelay);
        }
    }
	
    public bool IsFullyUpgraded()
    {
        // A car that is not owned never counts as fully upgraded.
        return isOwned && !hitPoints.HasNextLevel && dtData.IsFullyUpgraded() && nitroData.IsFullyUpgraded();
    }
	
    #endregion Upgrades
    
    #region Cosmetic stuff
	
    public void CycleColorForward()
    {
        playerColorIndex++;
        // Wraps around, so index 3 with 4 colors becomes 0. Only an owned car saves the choice; on
        // other cars it lasts until the next load.
        if(playerColorIndex >= colors.Length) playerColorIndex = 0;

        if(isOwned)
        {
            Save();
        }
    }
	
    public void CycledecalsColorForward()
    {
        playerdecalsColorsIndex++;
        if(playerdecalsColorsIndex >= decalsColors.Length) playerdecalsColorsIndex = 0;

        if(isOwned)
        {
            Save();
        }
    }
	
    public void CycleDecalsForward()
    {
        playerdecalsIndex++;
        if(playerdecalsIndex >= decals.Length) playerdecalsIndex = 0;

        if(isOwned)
        {
            Save();
        }
    }
	
    public Color[] colors;
    public static Color[] _tempColors;
    /// <summary>
    /// Also indexed by playerColorIndex, so it needs at least as many entries as colors.
    /// </summary>
    public Color[] menuColors;
    public Texture[] decals;
    public static Texture[] _tempDecals;
    public Color[] decalsColors;
    public static Color[] _tempDecalsColors;

    public int playerColorIndex;
    public int playerdecalsIndex;
    public int playerdecalsColorsIndex;

    public Color CurrentPlayerColor
    {
        get { return colors[playerColorIndex]; }
    }

    public Color CurrentPlayerMenuColor
    {
        get { return menuColors[playerColorIndex]; }
    }
	
    public Color CurrentPlayerDecalColor
    {
        get { return decalsColors[playerdecalsColorsIndex]; }
    }
	
    public Texture CurrentPlayerDecal
    {
        get { return decals[playerdecalsIndex]; }
    }
	
    #endregion Cosmetic stuff

    public void SetNotNew()
    {
        // Saved right away so the new marker stays cleared after a restart.
        isNew = false;
        Save();
    }
}
