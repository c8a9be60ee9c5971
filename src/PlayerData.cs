using UnityEngine;
using EventExtensions;

/// <summary>
/// The player's gold, VIP, xp, level and premium flag, saved in PlayerPrefs on every change.
/// </summary>
public static class PlayerData {

    private const string goldKey = "Gold";
    private const string vipKey = "Vip";
    private const string xpKey = "Xp";
    private const string levelKey = "Level";
    private const string premiumKey = "Premium";

    private const int startGold = 10000;
    private const int startVip = 10;

    /// <summary>
    /// Total xp at which each level starts: level 1 at 0, level 2 at 200, and so on.
    /// </summary>
    private static readonly int[] levelXp = { 0, 200, 500, 1000, 1800, 3000, 5000, 8000, 12000, 18000 };

    private static int gold = startGold;
    private static int vip = startVip;
    private static int xp;
    private static int level = 1;
    private static bool premium;

    public static event EventExtensions.EventDelegate ChangedEvent;

    public static int Gold {
        get { return gold; }
    }

    public static int Vip {
        get { return vip; }
    }

    public static int Level {
        get { return level; }
    }

    public static bool IsPremium() {
        return premium;
    }

    public static void SetPremium() {
        premium = true;
        Changed();
    }

    public static void AddGold(int amount) {
        gold += amount;
        Changed();
    }

    public static void AddVip(int amount) {
        vip += amount;
        Changed();
    }

    /// <summary>
    /// Raises the level once for every step the new xp reaches.
    /// </summary>
    public static void AddReward(Reward reward) {
        gold += reward.gold;
        vip += reward.vip;
        xp += reward.xp;
        while (level < levelXp.Length && xp >= levelXp[level])
            level++;
        Changed();
    }

    public static bool CanSpendResources(Price price) {
        return gold >= price.gold && vip >= price.vip;
    }

    /// <summary>
    /// Spends only when both gold and VIP cover the price.
    /// </summary>
    public static bool TrySpendingResources(Price price) {
        if (!CanSpendResources(price))
            return false;
        gold -= price.gold;
        vip -= price.vip;
        Changed();
        return true;
    }

    /// <summary>
    /// A first launch starts with startGold, startVip and level 1.
    /// </summary>
    public static void Load() {
        gold = PlayerPrefs.GetInt(goldKey, startGold);
        vip = PlayerPrefs.GetInt(vipKey, startVip);
        xp = PlayerPrefs.GetInt(xpKey, 0);
        level = PlayerPrefs.GetInt(levelKey, 1);
        premium = PlayerPrefs.GetInt(premiumKey, 0) == 1;
    }

    private static void Changed() {
        PlayerPrefs.SetInt(goldKey, gold);
        PlayerPrefs.SetInt(vipKey, vip);
        PlayerPrefs.SetInt(xpKey, xp);
        PlayerPrefs.SetInt(levelKey, level);
        PlayerPrefs.SetInt(premiumKey, premium.ToBit());
        PlayerPrefs.Save();
        ChangedEvent.Fire();
    }
}
