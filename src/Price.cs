/*
 * A cost in gold and VIP. WithGold and WithVip build single-currency prices, and HasNoPrices is
 * true only when both are zero.
 */
using System;

/// <summary>
/// A cost in gold and VIP.
/// </summary>
[Serializable]
public class Price
{
    public int gold;
    public int vip;

    public static Price WithGold(int gold)
    {
        Price price = new Price();
        price.gold = gold;
        return price;
    }

    public static Price WithVip(int vip)
    {
        Price price = new Price();
        price.vip = vip;
        return price;
    }

    public bool HasNoPrices()
    {
        return gold == 0 && vip == 0;
    }
}
