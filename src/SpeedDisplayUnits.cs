/// <summary>
/// Saved as int: keep the numbers.
/// </summary>
public enum SpeedDisplayUnits
{
    KPH = 0,
    MPH = 1
}
