/// <summary>
/// Saved as int: keep the numbers.
/// </summary>
public enum AchievementID
{
    OwnedCars1 = 0,
    OwnedCars2 = 1,
    FullyUpgraded1 = 2,
    FullyUpgraded2 = 3,
    FullyUpgraded3 = 4,
    GoldTrophies1 = 5,
    GoldTrophies2 = 6,
    GoldTrophies3 = 7,
    RacesWithoutDamage1 = 8,
    RacesWithoutDamage2 = 9,
    RacesWithoutDamage3 = 10,
    RacesWithoutDamage4 = 11,
    RacesWithoutDamage5 = 12,
    EarnedGold1 = 13,
    /// <summary>
    /// Values run 0 to 14 without gaps or repeats, so a new member takes the next free number, 15.
    /// </summary>
    EarnedGold2 = 14
}
