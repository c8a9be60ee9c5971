/*
 * Gold, VIP and xp granted together. The + operator sums each field into a new Reward and leaves
 * both operands unchanged, and IsEmpty needs all three at zero.
 */
using System;

/// <summary>
/// Gold, VIP and xp granted together.
/// </summary>
[Serializable]
public class Reward
{
    public int gold;
    public int vip;
    public int xp;

    public static Reward operator +(Reward a, Reward b)
    {
        Reward sum = new Reward();
        sum.gold = a.gold + b.gold;
        sum.vip = a.vip + b.vip;
        sum.xp = a.xp + b.xp;
        return sum;
    }

    public bool IsEmpty()
    {
        return gold == 0 && vip == 0 && xp == 0;
    }
}
