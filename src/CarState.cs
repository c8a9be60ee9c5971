/// <summary>
/// Five car states, BeingRepaired through Unlocked, with values 0 to 4.
/// </summary>
public enum CarState
{
    BeingRepaired, Repairable, Ready, Locked, Unlocked
}
