/*
 * Holds one achievement's completion and claim flags and writes them as two bits joined by a
 * comma. Init must run before GetReward is relied on, since it supplies an empty Reward when none
 * is set.
 */
using System;
using System.Text;

/// <summary>
/// One achievement. Saved as "completed,claimed", e.g. "1,0".
/// </summary>
[Serializable]
public class Achievement : IAppendable
{
    private const char saveSeparator = ',';

    public AchievementID id;
    public string title;
    public Reward reward;
    public bool completed;
    public bool rewardClaimed;

    public void Init()
    {
        if (reward == null)
        {
            reward = new Reward();
        }
    }

    /// <summary>
    /// True only when this call completed it.
    /// </summary>
    public bool TryCompleting()
    {
        // Completing twice returns false the second time, so the caller reacts only once.
        if (completed)
        {
            return false;
        }
        completed = true;
        return true;
    }

    public Reward GetReward()
    {
        return reward;
    }

    public void MarkRewardClaimed()
    {
        rewardClaimed = true;
    }

    public StringBuilder AppendTo(StringBuilder builder)
    {
        return builder.Append(completed.ToBit()).Append(saveSeparator).Append(rewardClaimed.ToBit());
    }

    public void Load(int version, string data)
    {
        // Data with no comma, such as "1", loads as completed with the reward unclaimed.
        string[] parts = data.Split(saveSeparator);
        completed = parts[0] == "1";
        rewardClaimed = parts.Length > 1 && parts[1] == "1";
    }
}
