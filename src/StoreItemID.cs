/// <summary>
/// Identifiers of store products: VIP and gold packs, cars, car upgrades and sets.
/// </summary>
public enum StoreItemID
{
    None,
    VipPack1, VipPack2, VipPack3,
    GoldPack1, GoldPack2, GoldPack3, GoldPackFree,
    Car2, Car3, Car4, Car5,
    Car1Upgrade, Car2Upgrade, Car3Upgrade, Car4Upgrade, Car5Upgrade,
    Set2, Set3, Set4
}
