/// <summary>
/// Saved as int: keep the numbers.
/// </summary>
public enum SteeringMethod
{
    Tilt = 0,
    Buttons = 1
}
