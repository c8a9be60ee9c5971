/// <summary>
/// Car stats that CarData.GetStatData and the upgrade window rows look up.
/// </summary>
public enum CarStatType
{
    HitPoints, Acceleration, MaxSpeed, NitroSpeed, NitroAmount
}
