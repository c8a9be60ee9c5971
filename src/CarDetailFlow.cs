/// <summary>
/// Two values, Garage (0) and Race (1), numbered in order.
/// </summary>
public enum CarDetailFlow
{
    Garage, Race
}
